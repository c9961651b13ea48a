/*
 * Answers with a bool whether a 2D point is a legal move point.
 */
using UnityEngine;

namespace CyviDor
{
    public interface IMoveBoundProvider
    {
        bool isLegalMovePoint(Vector2 point);
    }
}
