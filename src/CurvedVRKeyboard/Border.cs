/*
 * Four float edges that the constructor or reset set all at once; nothing checks that left lies
 * below right or that top and bottom are ordered.
 */
using UnityEngine;
namespace CurvedVRKeyboard
{
    public struct Border
    {
        public float left;
        public float right;
        public float top;
        public float bottom;

        public Border(float left, float right, float top, float bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }
        /// <summary>
        /// Being a struct, only the copy that reset is called on changes.
        /// </summary>
        public void reset(float left, float right, float top, float bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }
    }
}
