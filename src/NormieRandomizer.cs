using UnityEngine;
using AC;

public class NormieRandomizer : MonoBehaviour
{
    public RuntimeAnimatorController[] animators;
    public void RandomizeNormie()
    {
        // Local variable 8 holds the last pick; rerolling until the index differs keeps the same
        // animator from appearing twice running, unless there is only one.
        int previousNormieAnimator = LocalVariables.GetIntegerValue(8);
        int randomNormieAnimator = Random.Range(0, animators.Length);
        while(randomNormieAnimator == previousNormieAnimator && animators.Length > 1)
        {
            randomNormieAnimator = Random.Range(0, animators.Length);
        }
        transform.GetComponent<Animator>().runtimeAnimatorController = animators[randomNormieAnimator];
        LocalVariables.SetIntegerValue(8, randomNormieAnimator);
    }
}
