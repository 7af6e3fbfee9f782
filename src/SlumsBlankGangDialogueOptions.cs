/*
 * Holds only inspector data: a cutscene and a list of integers.
 */
using System.Collections.Generic;
using UnityEngine;
using AC;

public class SlumsBlankGangDialogueOptions : MonoBehaviour
{
    public Cutscene MarkDialogueOptionAsUnread;
    public List<int> ChildDialogueOptions;
}
