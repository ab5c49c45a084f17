/*
 * Static helpers that return a point between start and end for a progress t, meant to run from 0
 * to 1, each with its own easing curve.
 */
using UnityEngine;

public class InterpolationLibrary1 : MonoBehaviour {

    public static Vector3 AccelDecelInterpolation(Vector3 start, Vector3 end, float t) {
        float vX = end.x - start.x;
        float vY = end.y - start.y;
        float vZ = end.z - start.z;

        // Ease in and out: 0 at t=0, 0.5 at t=0.5 and 1 at t=1.
        float multi = Mathf.Cos((t + 1) * Mathf.PI) / 2 + 0.5f;
        vX *= multi;
        vY *= multi;
        vZ *= multi;

        Vector3 v = new Vector3(start.x + vX, start.y + vY, start.z + vZ);

        return (v);

    }
    public static Vector3 AccelerationInterpolation(Vector3 start, Vector3 end, float t, float factor) {
        float vX = end.x - start.x;
        float vY = end.y - start.y;
        float vZ = end.z - start.z;

        float multi = t;
        // A factor of 1 gives t squared; any other factor gives t to the power 2·factor, so t=0.5
        // with factor 2 gives 0.0625.
        if (FloatEquals(factor, 1)) {

            multi *= multi;
        }
        else {
            multi = Mathf.Pow(multi, 2 * factor);
        }

        vX *= multi;
        vY *= multi;
        vZ *= multi;

        Vector3 v = new Vector3(start.x + vX, start.y + vY, start.z + vZ);

        return (v);
    }

    private static bool FloatEquals(float f1, float f2) {
        // Tolerance of 0.001.
        return Mathf.Abs(f1 - f2) < 0.001f;
    }
} 
