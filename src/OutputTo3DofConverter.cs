/*
 * Converts between vehicle-space values and the motion platform's channels. The to-platform
 * methods rescale from [-1,1] to [0,1] through MathUtils.Scale. ToVehicleAcceleration rescales
 * back from [0,1] to [-1,1] and undoes the axis reordering.
 */
using UnityEngine;

public class OutputTo3DofConverter
{

    /*
     * 
     * Acceleration:
     *  - Inverted Z-axis
     *  - Normalized from [-1,1] to [0,1]
     * 
     */
    public static Vector3 To3DofAcceleration(Vector3 acceleration)
    {
        // Platform x comes from the negated vehicle z, platform y from vehicle x, and platform z
        // from vehicle y.
        return new Vector3(
            MathUtils.Scale(-1.0f  * acceleration.z, -1.0f, 1.0f, 0, 1),
            MathUtils.Scale(acceleration.x, -1.0f, 1.0f, 0, 1),
            MathUtils.Scale(acceleration.y, -1.0f, 1.0f, 0, 1)
        );
    }

    /*
     * 
     * Pitch:
     *  - Normalized from [-1,1] to [0,1]
     */
    public static Vector2 To3DofPitch(Vector2 rotation)
    {
        rotation.x = MathUtils.Scale(rotation.x, -1.0f, 1.0f, 0, 1);
        rotation.y = MathUtils.Scale(rotation.y, -1.0f, 1.0f, 0, 1);

        return rotation;
    }

    public static float To3DofPitch(float pitch)
    {
        return MathUtils.Scale(pitch, -1.0f, 1.0f, 0, 1);
    }

    public static Vector3 ToVehicleAcceleration(Vector3 dofAcceleration)
    {
        // Reverses To3DofAcceleration: vehicle x from platform y, vehicle y from platform z, and
        // vehicle z from the negated platform x.
        return new Vector3(
            MathUtils.Scale(dofAcceleration.y, 0.0f, 1.0f, -1.0f, 1.0f),
            MathUtils.Scale(dofAcceleration.z, 0.0f, 1.0f, -1.0f, 1.0f),
            -1.0f * MathUtils.Scale(dofAcceleration.x, 0.0f, 1.0f, -1.0f, 1.0f)
        );
    }

}
