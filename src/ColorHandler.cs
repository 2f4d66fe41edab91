/*
 * Applies saved paint colours to the vehicle materials and to a colour button image, and rerolls
 * them on request. Each vehicle n has a preference VnColor holding an index into VehicleColors.
 * Start copies every stored index onto its material and tints ColorBtnImage for the vehicle in
 * CurrentV; vehicle 5 has two materials that always take the same colour. SetColorBtnImage
 * reapplies one vehicle's stored colour, while ChangeColor picks a new random index, saves it, and
 * paints both the material and the button. Every stored index must stay below VehicleColors.Length
 * for these lookups.
 */
using UnityEngine;
using UnityEngine.UI;
public class ColorHandler : MonoBehaviour
{
    public Image ColorBtnImage;
    public Material V1MainColor;
    public Material V2MainColor;
    public Material V3MainColor;
    public Material V4MainColor;
    public Material V5MainColor;
    public Material V5MainColor2;
    public Material V6MainColor;
    public Material V7MainColor;
    public Material V8MainColor;
    /// <summary>
    /// The palette is shared by all vehicles; GameManager seeds V1Color to V8Color with 0 to 7, so
    /// the defaults need at least eight entries.
    /// </summary>
    public Color[] VehicleColors;
    
    // Start is called before the first frame update
    void Start()
    {
        // Setting a Material's color changes every renderer that uses that material, not just one
        // object.
        V1MainColor.color = VehicleColors[PlayerPrefs.GetInt("V1Color")];
        V2MainColor.color = VehicleColors[PlayerPrefs.GetInt("V2Color")];
        V3MainColor.color = VehicleColors[PlayerPrefs.GetInt("V3Color")];
        V4MainColor.color = VehicleColors[PlayerPrefs.GetInt("V4Color")];
        V5MainColor.color = VehicleColors[PlayerPrefs.GetInt("V5Color")];
        // The second material of vehicle 5 reads the same V5Color key, so both parts always match.
        V5MainColor2.color = VehicleColors[PlayerPrefs.GetInt("V5Color")];
        V6MainColor.color = VehicleColors[PlayerPrefs.GetInt("V6Color")];
        V7MainColor.color = VehicleColors[PlayerPrefs.GetInt("V7Color")];
        V8MainColor.color = VehicleColors[PlayerPrefs.GetInt("V8Color")];
        // A CurrentV outside 1 to 8 leaves the button at its existing colour.
        if (PlayerPrefs.GetInt("CurrentV") == 1)
        {
            ColorBtnImage.color = VehicleColors[PlayerPrefs.GetInt("V1Color")];
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 2)
        {
            ColorBtnImage.color = VehicleColors[PlayerPrefs.GetInt("V2Color")];
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 3)
        {
            ColorBtnImage.color = VehicleColors[PlayerPrefs.GetInt("V3Color")];
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 4)
        {
            ColorBtnImage.color = VehicleColors[PlayerPrefs.GetInt("V4Color")];
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 5)
        {
            ColorBtnImage.color = VehicleColors[PlayerPrefs.GetInt("V5Color")];
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 6)
        {
            ColorBtnImage.color = VehicleColors[PlayerPrefs.GetInt("V6Color")];
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 7)
        {
            ColorBtnImage.color = VehicleColors[PlayerPrefs.GetInt("V7Color")];
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 8)
        {
            ColorBtnImage.color = VehicleColors[PlayerPrefs.GetInt("V8Color")];
        }
    }
    /// <summary>
    /// Unlike Start, this refreshes only the chosen vehicle's material(s) and the button; an
    /// unknown number changes nothing.
    /// </summary>
    public void SetColorBtnImage(int vehiclenumber)
    {
        if (vehiclenumber == 1)
        {
            
            ColorBtnImage.color = VehicleColors[PlayerPrefs.GetInt("V1Color")];
            V1MainColor.color = VehicleColors[PlayerPrefs.GetInt("V1Color")];
        }
        else if (vehiclenumber == 2)
        {
            ColorBtnImage.color = VehicleColors[PlayerPrefs.GetInt("V2Color")];
            V2MainColor.color = VehicleColors[PlayerPrefs.GetInt("V2Color")];
        }
        else if (vehiclenumber == 3)
        {
            ColorBtnImage.color = VehicleColors[PlayerPrefs.GetInt("V3Color")];
            V3MainColor.color = VehicleColors[PlayerPrefs.GetInt("V3Color")];
        }
        else if (vehiclenumber == 4)
        {
            ColorBtnImage.color = VehicleColors[PlayerPrefs.GetInt("V4Color")];
            V4MainColor.color = VehicleColors[PlayerPrefs.GetInt("V4Color")];
        }
        else if (vehiclenumber == 5)
        {
            ColorBtnImage.color = VehicleColors[PlayerPrefs.GetInt("V5Color")];
            V5MainColor.color = VehicleColors[PlayerPrefs.GetInt("V5Color")];
            V5MainColor2.color = VehicleColors[PlayerPrefs.GetInt("V5Color")];
        }
        else if (vehiclenumber == 6)
        {
            ColorBtnImage.color = VehicleColors[PlayerPrefs.GetInt("V6Color")];
            V6MainColor.color = VehicleColors[PlayerPrefs.GetInt("V6Color")];
        }
        else if (vehiclenumber == 7)
        {
            ColorBtnImage.color = VehicleColors[PlayerPrefs.GetInt("V7Color")];
            V7MainColor.color = VehicleColors[PlayerPrefs.GetInt("V7Color")];
        }
        else if (vehiclenumber == 8)
        {
            ColorBtnImage.color = VehicleColors[PlayerPrefs.GetInt("V8Color")];
            V8MainColor.color = VehicleColors[PlayerPrefs.GetInt("V8Color")];
        }
    }
    public void ChangeColor(int vehicle)
    {
        if (vehicle == 1)
        {
            // Random.Range(int, int) excludes the upper bound, so with 10 colours the index is 0
            // to 9, and it can repeat the current colour. The index is saved before painting, so
            // the next Start restores the same colour.
            int colours=Random.Range(0, VehicleColors.Length);
            PlayerPrefs.SetInt("V1Color",colours  );
            V1MainColor.color = VehicleColors[colours];
            ColorBtnImage.color = VehicleColors[colours];
        }
        else if (vehicle == 2)
        {
            int colours = Random.Range(0, VehicleColors.Length);
            PlayerPrefs.SetInt("V2Color", colours);
            V2MainColor.color = VehicleColors[colours];
            ColorBtnImage.color = VehicleColors[colours];
        }
        else if (vehicle == 3)
        {
            int colours = Random.Range(0, VehicleColors.Length);
            PlayerPrefs.SetInt("V3Color", colours);
            V3MainColor.color = VehicleColors[colours];
            ColorBtnImage.color = VehicleColors[colours];
        }
        else if (vehicle == 4)
        {
            int colours = Random.Range(0, VehicleColors.Length);
            PlayerPrefs.SetInt("V4Color", colours);
            V4MainColor.color = VehicleColors[colours];
            ColorBtnImage.color = VehicleColors[colours];
        }
        else if (vehicle == 5)
        {
            int colours = Random.Range(0, VehicleColors.Length);
            // As in Start, vehicle 5 paints both of its materials from a single roll.
            PlayerPrefs.SetInt("V5Color", colours);
            V5MainColor.color = VehicleColors[colours];
            V5MainColor2.color = VehicleColors[colours];
            ColorBtnImage.color = VehicleColors[colours];
        }
        else if (vehicle == 6)
        {
            int colours = Random.Range(0, VehicleColors.Length);
            PlayerPrefs.SetInt("V6Color", colours);
            V6MainColor.color = VehicleColors[colours];
            ColorBtnImage.color = VehicleColors[colours];
        }
        else if (vehicle == 7)
        {
            int colours = Random.Range(0, VehicleColors.Length);
            PlayerPrefs.SetInt("V7Color", colours);
            V7MainColor.color = VehicleColors[colours];
            ColorBtnImage.color = VehicleColors[colours];
        }
        else if (vehicle == 8)
        {
            int colours = Random.Range(0, VehicleColors.Length);
            PlayerPrefs.SetInt("V8Color", colours);
            V8MainColor.color = VehicleColors[colours];
            ColorBtnImage.color = VehicleColors[colours];
        }
    }
}
