/*
 * Serializable data for one conversation: a speaker name and its sentences in order.
 */
using UnityEngine;

[System.Serializable]
public class Dialogue
{
    public string name;

    [TextArea(3,10)]
    public string [] sentences;
}
