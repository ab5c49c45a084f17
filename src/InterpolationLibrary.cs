using UnityEngine;

/// <summary>
/// Holds only static helpers, so they can be called without adding this component to an object.
/// </summary>
public class InterpolationLibrary : MonoBehaviour {

    // cosine ease-in/ease-out over the time interval (0,1)
    public static Vector3 AccelDecelInterpolation(Vector3 start, Vector3 end, float t)
    {
        // calculate positional differences
        float xDifference = end.x - start.x;
        float yDifference = end.y - start.y;
        float zDifference = end.z - start.z;

        // calculate acceleration
        float accelScale = ((Mathf.Cos((t + 1)*Mathf.PI) / 2.0f) + 0.5f);

        // set new vectors multiplied by the calculated difference
        xDifference *= accelScale;
        yDifference *= accelScale;
        zDifference *= accelScale;

        // return the updated position
        Vector3 vd = new Vector3(start.x + xDifference, start.y + yDifference, start.z + zDifference);

        return vd;
    }

    // mimics friction causing linear movements to become
    // acceleration curves
    public static Vector3 AccelerationInterpolation(Vector3 start, Vector3 end, float t, float factor)
    {
        // calculate positional differences
        float xDifference = end.x - start.x;
        float yDifference = end.y - start.y;
        float zDifference = end.z - start.z;

        // The result is t raised to the power 2·factor. For example, t=0.5 with factor 2 gives
        // 0.5^4 = 0.0625. With t in 0..1 the result also stays in 0..1.
        float accelScale = t;

        // if the interpolation factor(of 2,4,5,10, etc.) is equal to 1
        // (which it should normally be)
        if (FloatEquals(factor, 1.0f))
        {
            // just multiply
            accelScale *= accelScale;
        }
        else
        {
            // otherwise, raise to a power scaled by the factor
            accelScale = Mathf.Pow(accelScale, 2.0f * factor);

        }

        // set new vectors multiplied by the calculated difference and scale
        xDifference *= accelScale;
        yDifference *= accelScale;
        zDifference *= accelScale;

        // return the updated vector
        Vector3 vd = new Vector3(start.x + xDifference, start.y + yDifference, start.z + zDifference);

        return vd;
    }

    // weirdly, this is the only way I could signal or return whether
    // two floats were equal.  Primarily it was for determining whether
    // I was comparing to 1.0f so that it wasn't nessecary to multiple
    // something by 1 on certain frames
    private static bool FloatEquals(float f1, float f2)
    {
        // Values within 0.001 count as equal, so a factor of 1.0005 takes the plain squaring path.
        return Mathf.Abs(f1 - f2) < 0.001f;
    }
}
