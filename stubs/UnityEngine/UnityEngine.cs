// Stands in for the Unity engine, which does not run here. System.Numerics does the arithmetic (it
// turns as the engine does, on row vectors); a blit only keeps the material it was drawn with; the
// host sets the clocks and device facts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;
using static System.Numerics.Matrix4x4;

namespace UnityEngine;

public enum HideFlags
{
    None,
    HideAndDontSave
}

public class Object
{
    private bool destroyed;

    public HideFlags hideFlags;

    public string name;

    public static void DestroyImmediate(Object obj)
    {
        // The stub only sets a flag that makes the object compare equal to null; no other teardown
        // happens.
        obj.destroyed = true;
    }

    // As in the engine, a destroyed object compares equal to null.
    public static bool operator ==(Object a, Object b)
    {
        if (a is null)
            return b is null || b.destroyed;
        if (b is null)
            return a.destroyed;
        // Unlike Unity, where any two destroyed objects compare equal, two distinct destroyed
        // objects compare unequal here.
        return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b)
    {
        return !(a == b);
    }
}

public class Component : Object
{
    /// <summary>
    /// Each component gets its own Transform, unlike Unity, where the components of one GameObject
    /// share theirs.
    /// </summary>
    public Transform transform = new Transform();

    // Calls the script's own method by name, as the engine does.
    public void SendMessage(string methodName, params object[] args)
    {
        // It reaches only this component and throws if no method has that name, unlike Unity,
        // which also reaches the object's other scripts.
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, args);
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
}

public class Transform
{
    public Vector3 position, localEulerAngles;
}

public static class Time
{
    public static float time;
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 one => new Vector3(1f, 1f, 1f);
}

public record struct Vector4(float x, float y, float z, float w);

public record struct Quaternion(Numerics.Quaternion value)
{
    public static Quaternion Euler(float x, float y, float z)
    {
        float toRadians = MathF.PI / 180f;
        return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(y * toRadians, x * toRadians, z * toRadians));
    }
}

public record struct Matrix4x4(Numerics.Matrix4x4 value)
{
    public Matrix4x4 inverse
    {
        get
        {
            Invert(value, out var result);
            return new Matrix4x4(result);
        }
    }

    public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
    {
        return new Matrix4x4(CreateScale(s.x, s.y, s.z) * CreateFromQuaternion(q.value) * CreateTranslation(pos.x, pos.y, pos.z));
    }

    public Vector3 MultiplyPoint3x4(Vector3 point)
    {
        var result = Numerics.Vector3.Transform(new Numerics.Vector3(point.x, point.y, point.z), value);
        return new Vector3(result.X, result.Y, result.Z);
    }
}

public record AnimationCurve(float timeStart, float valueStart, float timeEnd, float valueEnd)
{
    public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
    {
        return new AnimationCurve(timeStart, valueStart, timeEnd, valueEnd);
    }

    public float Evaluate(float time)
    {
        return valueStart + Math.Clamp((time - timeStart) / (timeEnd - timeStart), 0f, 1f) * (valueEnd - valueStart);
    }
}

public class Shader : Object
{
    public bool isSupported = true;

    // Finds the shader whose file, shipped beside the program, names it on its first line.
    public static Shader Find(string name)
    {
        bool shipped = Directory.GetFiles(AppContext.BaseDirectory, "*.shader").Any(file => File.ReadLines(file).First() == "Shader \"" + name + "\"");
        return shipped ? new Shader { name = name } : null;
    }
}

public class Material : Object
{
    public Shader shader;

    public Dictionary<string, Vector4> vectors = new();

    public void SetVector(string name, Vector4 value)
    {
        vectors[name] = value;
    }

    public Material(Shader shader)
    {
        this.shader = shader ?? throw new ArgumentNullException(nameof(shader));
    }
}

public class RenderTexture : Object
{
    public Material material;
}

public static class Graphics
{
    public static void Blit(RenderTexture source, RenderTexture dest, Material mat = null)
    {
        // Leaving out the material sets it to null.
        dest.material = mat;
    }
}

public static class SystemInfo
{
    public static bool supportsImageEffects = true;
}
