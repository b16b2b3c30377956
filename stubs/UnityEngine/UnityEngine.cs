// Stand-in for Unity's engine assembly (UnityEngine): only the members that the project and its
// example call, each doing its real arithmetic. Unity itself is not rebuilt.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public float sqrMagnitude => x * x + y * y;

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public class Transform
    {
        public Vector3 position { get; set; }
    }

    public static class Mathf
    {
        public static float Sqrt(float f) => (float)System.Math.Sqrt(f);
    }

    public static class Debug
    {
        public static void LogWarning(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class Random
    {
        private static System.Random _rng = new System.Random();

        /// <summary>
        /// A whole number from min up to but not including max.
        /// </summary>
        public static int Range(int min, int max) => _rng.Next(min, max);

        /// <summary>
        /// A random point in the disc of radius 1, drawn from the square around it until one falls inside.
        /// </summary>
        public static Vector2 insideUnitCircle
        {
            get
            {
                Vector2 point;
                do
                {
                    point = new Vector2((float)(_rng.NextDouble() * 2 - 1), (float)(_rng.NextDouble() * 2 - 1));
                }
                while (point.sqrMagnitude > 1);
                return point;
            }
        }
    }
}
