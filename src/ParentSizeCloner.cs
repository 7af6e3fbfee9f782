/*
 * Empty component with no fields or methods; attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

using AC;

public class ParentSizeCloner : MonoBehaviour
{
}
