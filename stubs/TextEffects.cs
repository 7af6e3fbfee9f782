// Stand-in for two third-party UI text effects (global namespace): BetterOutline and ToJShadow, components
// switched on and off through their enabled flag.
using UnityEngine;

public class BetterOutline : MonoBehaviour
{
}

public class ToJShadow : MonoBehaviour
{
}
