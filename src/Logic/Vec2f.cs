using System;

namespace HumanLikeBattleRobots.Logic
{
    /// <summary>
    /// Two-dimensional vector in screen coordinates, where Y grows downward. Angles are in radians,
    /// except Angle360, which gives degrees for the sprites.
    /// </summary>
    struct Vec2f
    {
        public float X;
        public float Y;

        public Vec2f(float x, float y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Unit vector pointing at the angle, e.g. 0 gives (1, 0) and PI/2 gives (0, 1).
        /// </summary>
        public Vec2f(double angle)
            : this((float)Math.Cos(angle), (float)Math.Sin(angle))
        {
        }

        public static Vec2f operator +(Vec2f a, Vec2f b)
        {
            return new Vec2f(a.X + b.X, a.Y + b.Y);
        }

        public static Vec2f operator -(Vec2f a, Vec2f b)
        {
            return new Vec2f(a.X - b.X, a.Y - b.Y);
        }

        public static Vec2f operator *(Vec2f a, float k)
        {
            return new Vec2f(a.X * k, a.Y * k);
        }

        public static Vec2f operator /(Vec2f a, float k)
        {
            return new Vec2f(a.X / k, a.Y / k);
        }

        public static bool operator ==(Vec2f a, Vec2f b)
        {
            return a.X == b.X && a.Y == b.Y;
        }

        public static bool operator !=(Vec2f a, Vec2f b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Vec2f && this == (Vec2f)obj;
        }

        public override int GetHashCode()
        {
            // 0 and -0 are equal, so both must hash alike.
            return (X == 0 ? 0 : X).GetHashCode() * 397 ^ (Y == 0 ? 0 : Y).GetHashCode();
        }

        public float Length()
        {
            return (float)Math.Sqrt(X * X + Y * Y);
        }

        public float Distance(Vec2f other)
        {
            return (this - other).Length();
        }

        /// <summary>
        /// Returns a new unit vector and leaves this one unchanged; a zero vector stays zero, so two
        /// objects on the same spot get no push instead of NaN.
        /// </summary>
        public Vec2f Normalize()
        {
            float length = Length();
            if (length == 0)
                return new Vec2f(0, 0);
            return this / length;
        }

        /// <summary>
        /// A positive angle turns from +X toward +Y, which is clockwise on screen.
        /// </summary>
        public Vec2f Rotate(double angle)
        {
            double cos = Math.Cos(angle), sin = Math.Sin(angle);
            return new Vec2f((float)(X * cos - Y * sin), (float)(X * sin + Y * cos));
        }

        /// <summary>
        /// Direction in degrees from 0 up to, but not including, 360.
        /// </summary>
        public float Angle360()
        {
            float angle = (float)(Math.Atan2(Y, X) * 180 / Math.PI);
            if (angle < 0)
                angle += 360;
            if (angle >= 360)
                angle -= 360;
            return angle;
        }

        /// <summary>
        /// Unsigned angle between two directions, 0 to PI. Taken from the cross and dot products,
        /// so equal directions give exactly 0 and rounding never gives NaN.
        /// </summary>
        public float AngleBetween(Vec2f other)
        {
            return (float)Math.Abs(Math.Atan2(X * other.Y - Y * other.X, X * other.X + Y * other.Y));
        }
    }
}
