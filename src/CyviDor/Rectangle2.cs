/*
 * Axis-aligned rectangle stored as a corner (x, y) plus width and height, where top is the smaller
 * y and bottom is y + height. Edge setters move one side while keeping the opposite side fixed,
 * and the intersection, containment and point tests use inclusive bounds built from getLeft,
 * getRight, getTop and getBottom. Range2 is a plain min and max pair with no checks.
 */
using UnityEngine;
using CyviDor;

namespace CyviDor
{
    public class Range2
    {
        public double min;
        public double max;
    }

    public class Rectangle2
    {

        public Rectangle2(float x = 0, float y = 0, float width = 0, float height = 0)
        {
            m_x = x;
            m_y = y;
            m_width = width;
            m_height = height;
        }

        public void setX(float x)
        {
            m_x = x;
        }

        public float getX()
        {
            return m_x;
        }

        public void setY(float y)
        {
            m_y = y;
        }

        public float getY()
        {
            return m_y;
        }


        public void setWidth(float width)
        {
            m_width = width;
        }

        public float getWidth()
        {
            return m_width;
        }


        public void setHeight(float height)
        {
            m_height = height;
        }


        public float getHeight()
        {
            return m_height;
        }


        /// <summary>
        /// Keeps the right edge fixed: with x 10 and width 20 (right 30), setLeft(15) gives x 15
        /// and width 15, so right is still 30.
        /// </summary>
        public void setLeft(float left)
        {
            m_width -= left - m_x;
            m_x = left;
        }

        public float getLeft()
        {
            return m_x;
        }

        /// <summary>
        /// Keeps x and derives the width, so a right value below x yields a negative width.
        /// </summary>
        public void setRight(float right)
        {
            m_width = right - m_x;
        }

        public float getRight()
        {
            return (m_x + m_width);
        }

        /// <summary>
        /// Mirrors setLeft on the vertical axis: the bottom edge stays where it was.
        /// </summary>
        public void setTop(float top)
        {
            m_height -= top - m_y;
            m_y = top;
        }

        public float getTop()
        {
            return m_y;
        }

        public void setBottom(float bottom)
        {
            m_height = bottom - m_y;
        }

        public float getBottom()
        {
            return m_y + m_height;
        }


        /// <summary>
        /// The comparisons are strict, so rectangles that only share an edge still count as
        /// intersecting.
        /// </summary>
        public bool intersects(Rectangle2 destRect)
        {
            if (destRect.getLeft() > getRight() || destRect.getRight() < getLeft() || destRect.getTop() > getBottom() || destRect.getBottom() < getTop())
            {
                return false;
            }

            return true;
        }



        /// <summary>
        /// Returns true when either rectangle lies inside the other, so a.containsRect(b) equals
        /// b.containsRect(a); equal rectangles pass the first test.
        /// </summary>
        public bool containsRect(Rectangle2 destRect)
        {
            if ((destRect.getLeft() >= getLeft()) && (destRect.getRight() <= getRight())
                && (destRect.getTop() >= getTop()) && (destRect.getBottom() <= getBottom()))
            {
                return true;
            }
            else if ((getLeft() >= destRect.getLeft()) && (getRight() <= destRect.getRight())
                && (getTop() >= destRect.getTop()) && (getBottom() <= destRect.getBottom()))
            {
                return true;
            }

            return false;
        }

        public bool containsPoint(float x, float y)
        {
            if ((x >= getLeft()) && (x <= getRight()) && (y >= getTop()) && (y <= getBottom()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the vector's x and z, treating the rectangle as lying on the horizontal plane; y is
        /// ignored.
        /// </summary>
        public bool containsPoint3(Vector3 pos)
        {
            return containsPoint(pos.x, pos.z);
        }

        /// <summary>
        /// Returns a new independent instance, whereas assign overwrites this one in place.
        /// </summary>
        public Rectangle2 clone()
        {
            Rectangle2 rect = new Rectangle2(0,0,0,0);
            rect.m_x = m_x;
            rect.m_y = m_y;
            rect.m_width = m_width;
            rect.m_height = m_height;

            return rect;
        }

        public void assign(Rectangle2 r)
        {
            m_x = r.m_x;
            m_y = r.m_y;
            m_width = r.m_width;
            m_height = r.m_height;
        }

        public void rest()
        {
            m_x = 0;
            m_y = 0;
            m_width = 0;
            m_height = 0;
        }

        public bool isValidate()
        {
            return false;
        }


        protected float m_x;
        protected float m_y;

        protected float m_width;
        protected float m_height;
    }
}
