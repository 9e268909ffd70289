/*
 * Shows the text and colour it is sent on the UILabel of its object: the floating damage numbers
 * and the menu labels receive SetText and SetColor by message.
 */
using UnityEngine;

public class FloatingText : MonoBehaviour 
{
    void SetText (string text) 
    {
        GetComponent<UILabel>().text = text;
    }
    
    void SetColor (Color color) 
    {
        GetComponent<UILabel>().color = color;
    }
}
