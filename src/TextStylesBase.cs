/*
 * Holds the style table that TextStyle reads. Entries are picked by array position using the
 * TextStyleType value, not by their own type field.
 */
using UnityEngine;

[System.Serializable]
public class TStyle
{
    public TextStyleType type;
    
    public Color textColor;
    public int textSize;
    
    public bool useShadow = true;
    public Color shadowColor = Color.grey;
    public Vector2 shadowOffset;
     
    public bool useOutline = true;
    public Color outlineColor = Color.grey;
    public Vector2 outlineOffset;
}    
public class TextStylesBase : MonoBehaviour
{
    public  TStyle[] styles;
}
