/*
 * Converts centimetres to screen pixels through Screen.dpi at 2.54 cm per inch, truncating, and
 * centimetres to metres.
 */
using UnityEngine;

public class UtilMath : MonoBehaviour {

    public static int CentimeterToPixel(double centimeter)
    {
        double pixelCount = centimeter * Screen.dpi / 2.54;
        return (int)pixelCount;
    }

    public static float CentimeterToMeter(float centimeter)
    {
        return centimeter / 100f;
    }
}
