/*
 * Animates a bat's yaw over a timed swing. StartSwing resets the clock, and Update then moves the
 * local Y rotation from startAngle to endAngle along angleCurve, stopping at swingTime. StartBunt
 * holds buntAngle instead. The matrix helpers turn an angle or swing time into the inverse of the
 * bat's world transform, mirrored on Z for left-handers.
 */
using UnityEngine;

public class Bat : MonoBehaviour
{
    public AnimationCurve angleCurve;

    public float buntAngle;

    private Vector3 cachedRotation;

    [System.NonSerialized]
    public Transform cachedTransform;

    private float currentSwingTime = 0f;

    public float endAngle;

    private float handednessMultiplier = 1f;

    private bool isBunting = false;

    public float startAngle;

    private float swingStartTime = 0f;

    public float swingTime;

    private void Awake()
    {
        cachedTransform = transform;
        cachedRotation = transform.localEulerAngles;
    }

    public float CurrentAngle()
    {
        return cachedRotation.y;
    }

    public float GetAngleForTime(float time)
    {
        // Bunting overrides the curve for every time value.
        if (isBunting) return buntAngle;
        if (time <= 0f)
            return startAngle;
        else if (time >= swingTime)
            return endAngle;
        else
            return startAngle + angleCurve.Evaluate(time / swingTime) * (endAngle - startAngle);
    }

    public float Duration
    {
        get
        {
            if (isBunting) return 10f;
            else return swingTime;
        }
    }

    public Matrix4x4 GetMatrixForAngle(float angle)
    {
        Vector3 scale = Vector3.one;
        scale.z *= handednessMultiplier;
        return Matrix4x4.TRS(cachedTransform.position, Quaternion.Euler(0f, angle, 0f), scale).inverse;
    }

    public Matrix4x4 GetMatrixForTime(float time)
    {
        return GetMatrixForAngle(GetAngleForTime(time));
    }

    public float GetNormalAngle(float angle)
    {
        // Left-handers use 270 instead of 90, so an angle of 30 gives 240 rather than 60.
        if (handednessMultiplier < 0f)
            return 270f - angle;
        else
            return 90f - angle;
    }

    public void InitPosition()
    {
        cachedRotation.y = startAngle;
        cachedTransform.localEulerAngles = cachedRotation;
        // Setting the elapsed time to swingTime stops Update from animating until StartSwing runs.
        currentSwingTime = swingTime;
    }

    public void SetHandedness(EHandedness hand)
    {
        switch (hand)
        {
            case EHandedness.Left:
                {
                    handednessMultiplier = -1f;
                    break;
                }

            case EHandedness.Right:
            // Both is treated as right-handed.
            case EHandedness.Both:
                {
                    handednessMultiplier = 1f;
                    break;
                }
        }
    }

    public void StartBunt()
    {
        isBunting = true;
        cachedRotation.y = buntAngle;
        cachedTransform.localEulerAngles = cachedRotation;
        // The elapsed swing time is left as it is, so an unfinished swing keeps ticking in Update,
        // but GetAngleForTime now yields buntAngle.
        swingStartTime = Time.time;
    }

    public void StartSwing()
    {
        isBunting = false;
        swingStartTime = Time.time;
        currentSwingTime = 0f;
        cachedRotation.y = startAngle;
        cachedTransform.localEulerAngles = cachedRotation;
    }

    private void Update()
    {
        // Once the elapsed time is clamped to swingTime, this check fails and the rotation stops
        // changing.
        if (currentSwingTime < swingTime)
        {
            currentSwingTime = Time.time - swingStartTime;

            if (currentSwingTime > swingTime)
                currentSwingTime = swingTime;

            cachedRotation.y = GetAngleForTime(currentSwingTime);
            cachedTransform.localEulerAngles = cachedRotation;
        }
    }
}
