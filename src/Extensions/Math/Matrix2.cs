using UnityEngine;

namespace Extensions.Math
{
    /// <summary>
    /// A 2x2 matrix, given by rows. A Vector3 times it is the row vector (x, y) times the matrix; z is
    /// kept.
    /// </summary>
    public class Matrix2
    {
        private readonly float[][] rows;

        public Matrix2(float[][] rows)
        {
            this.rows = rows;
        }

        public static Vector3 operator *(Vector3 vector, Matrix2 matrix)
        {
            float[][] m = matrix.rows;
            return new Vector3(vector.x * m[0][0] + vector.y * m[1][0], vector.x * m[0][1] + vector.y * m[1][1], vector.z);
        }
    }
}
