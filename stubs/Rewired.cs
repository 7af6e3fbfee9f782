// Stand-in for the Rewired input library (namespace Rewired): players looked up by id, each answering
// GetAxis/GetButtonDown from values the host sets with SetAxis/SetButtonDown.
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        public static PlayerHelper players = new PlayerHelper();

        public class PlayerHelper
        {
            private readonly Dictionary<int, Player> playersById = new Dictionary<int, Player>();

            public Player GetPlayer(int playerId)
            {
                Player player;
                if (!playersById.TryGetValue(playerId, out player))
                {
                    player = new Player();
                    playersById[playerId] = player;
                }
                return player;
            }
        }
    }

    public class Player
    {
        private readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private readonly Dictionary<string, bool> buttonsDown = new Dictionary<string, bool>();

        public float GetAxis(string actionName)
        {
            float value;
            return axes.TryGetValue(actionName, out value) ? value : 0f;
        }

        /// <summary>
        /// A button set down stays down on every call until set back, unlike Rewired, where
        /// GetButtonDown is true only in the frame the press began.
        /// </summary>
        public bool GetButtonDown(string actionName)
        {
            bool down;
            return buttonsDown.TryGetValue(actionName, out down) && down;
        }

        public void SetAxis(string actionName, float value)
        {
            axes[actionName] = value;
        }

        public void SetButtonDown(string actionName, bool down)
        {
            buttonsDown[actionName] = down;
        }
    }
}
