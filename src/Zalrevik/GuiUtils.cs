using UnityEngine;

namespace Zalrevik
{
    public static class GuiUtils
    {
        public enum SpaceType
        {
            AndroidScreen,
        }

        /// <summary>
        /// The element's rect in screen pixels. On a screen-space overlay canvas the canvas centre is
        /// the screen centre and one canvas unit is one pixel; AndroidScreen counts y from the top,
        /// as Android views do.
        /// </summary>
        public static Rect GetRectInCanvas(RectTransform rectTransform, Canvas canvas, Camera camera, SpaceType spaceType)
        {
            var corners = new Vector3[4];
            rectTransform.GetWorldCorners(corners);
            var offset = new Vector3(Screen.width / 2f, Screen.height / 2f) - canvas.transform.position;
            Vector3 min = corners[0] + offset;
            Vector3 max = corners[2] + offset;
            return new Rect(min.x, Screen.height - max.y, max.x - min.x, max.y - min.y);
        }
    }
}
