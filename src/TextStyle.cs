/*
 * Applies a shared text style to this object's Text: size and color, plus a Shadow and Outline
 * added, updated or removed to match the style. It runs in edit mode too, where DestroyImmediate
 * is required to remove components. With isTest set, the style is reapplied every frame.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class TextStyle : MonoBehaviour
{
    public TextStyleType type;
    public bool isTest;
    
    Text text;
    Shadow shadow;
    Outline outline;
    TextStylesBase styleBase;
    TStyle style;
    
    void Awake() 
    {
        text = GetComponent<Text>();
        styleBase = FindObjectOfType<TextStylesBase>();
        ApplyParams();
    }
    
    void ApplyParams()
    {
        // Without a TextStylesBase in the scene, the Text is left unchanged.
        if(styleBase == null) return;
        // Looked up by the enum's integer value, so styles must be ordered to match TextStyleType.
        style = styleBase.styles[(int)type];
        text.fontSize = style.textSize;
        text.color = style.textColor;
        
        
        shadow = GetComponent<Shadow>();
        if(style.useShadow) 
        {
            if(shadow == null) shadow = gameObject.AddComponent<Shadow>();
            shadow.effectColor = style.shadowColor;
            shadow.effectDistance = style.shadowOffset;
        }
        else if(shadow != null) DestroyImmediate(shadow);
        
        outline = GetComponent<Outline>();
        if(style.useOutline)
        {
            if(outline == null) outline = gameObject.AddComponent<Outline>();
            outline.effectColor = style.outlineColor;
            outline.effectDistance = style.outlineOffset;
        }   
        else if(outline != null) DestroyImmediate(outline);     
    }
    
    void Update () 
    {
        if(isTest) ApplyParams();       
    }            
}
