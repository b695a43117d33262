// Stand-in for the Unity engine's math types (Vector3, Quaternion, Mathf, Random): plain
// versions with the members the game's scripts use. A rotation keeps its Euler angles.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public static class Mathf
    {
        public static float Floor(float f) { return (float)System.Math.Floor(f); }
        public static int FloorToInt(float f) { return (int)System.Math.Floor(f); }
        public static float Abs(float f) { return System.Math.Abs(f); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        // As in Unity, the upper bound is excluded for ints.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}
