/*
 * Serializable data for one conversation: a set of speakers, each with a character, the side of
 * the screen they appear on and their own lines, and each line holds a term and a free text. The
 * Odin attributes only change how the data is edited in the Inspector.
 */
using System;
using CatQuest.Data;
using HutongGames.PlayMaker;
using Sirenix.OdinInspector;
using UnityEngine;

[System.Serializable]
public class Dialog
{
    [ListDrawerSettings(Expanded = true)]
    public Speaker[] speakers = new Speaker[1];

    [System.Serializable]
    public class Speaker
    {
        [HorizontalGroup("Speaker"), LabelWidth(70)]
        [ValueDropdown("GetCharacters")]
        public CharacterData character;

        [HorizontalGroup("Speaker"), LabelWidth(40)]
        public Side side;

        [ListDrawerSettings(Expanded = true, ShowPaging = false)]
        public Line[] lines = new Line[1];

        public enum Side
        {
            Left,
            Right
        }
    }

    [System.Serializable]
    public class Line
    {
        [ValueDropdown("GetTerms", NumberOfItemsBeforeEnablingSearch = 0)]
        public string term;

        [UIHint(UIHint.TextArea)]
        public string text;
    }
}
