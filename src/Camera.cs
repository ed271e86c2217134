/*
 * Converts world positions to screen positions by subtracting a horizontal scroll offset. A
 * variant divides that offset by a distance so that far layers scroll more slowly. The offset can
 * only move within the boundaries set at construction.
 */
using Microsoft.Xna.Framework;

namespace Quadaza
{
    public class Camera
    {
        /// <summary>
        /// Only X is ever assigned in this class, so Y stays zero and screen Y always equals world
        /// Y.
        /// </summary>
        Vector2 m_Offset;
        float m_UpperBoundary;
        float m_LowerBoundary;

        public float UpperBoundary
        {
            get { return m_UpperBoundary; }
            set { m_UpperBoundary = value; }
        }

        public float LowerBoundary
        {
            get { return m_LowerBoundary; }
            set { m_LowerBoundary = value; }
        }

        public Camera(float upper, float lower)
        {
            UpperBoundary = upper;
            LowerBoundary = lower;
        }

        public float Offset
        {
            get { return m_Offset.X; }
            // Values outside the open interval between LowerBoundary and UpperBoundary are
            // silently ignored, including values equal to either bound, so the offset keeps its
            // previous value.
            set { if (value < m_UpperBoundary && value > m_LowerBoundary)
                    m_Offset.X = value; }
        }

        public Vector2 GetScreenPos(Vector2 worldPos)
        {
            return new Vector2(worldPos.X - m_Offset.X, worldPos.Y-m_Offset.Y);
        }

        public float GetOffsetByDistance(float distance)
        {
            return m_Offset.X / distance;
        }

        /// <summary>
        /// With offset 100 and distance 2, a point shifts left by 50, which is half the scroll that
        /// GetScreenPos applies.
        /// </summary>
        public Vector2 GetScreenPosByDistance(Vector2 worldPos, float distance)
        {
            return new Vector2(worldPos.X - m_Offset.X/distance, worldPos.Y - m_Offset.Y);
        }
    }
}
