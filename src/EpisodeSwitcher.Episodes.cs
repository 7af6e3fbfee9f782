/// <summary>
/// Episode lookup: the code dialled on the AVR TV is four digits (d1*1000 + d2*100 + d3*10 + d4),
/// and the episode plays those digits as clip ids, thousands first.
/// </summary>
public partial class EpisodeSwitcher
{
    private int[] GetEpisode(int code)
    {
        return new int[] { code / 1000 % 10, code / 100 % 10, code / 10 % 10, code % 10 };
    }
}
