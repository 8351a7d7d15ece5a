// Stand-in for the EasyTouch plug-in (HedgehogTeam.EasyTouch): the gesture events the game listens
// to, raised by the host. Not EasyTouch's code: written from the game's calls.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public Vector2 swipeVector;
        public float deltaPinch;
    }

    public static class EasyTouch
    {
        public delegate void GestureHandler(Gesture gesture);
        public static event GestureHandler On_PinchIn, On_PinchOut, On_Swipe2Fingers, On_DoubleTap;

        /// <summary>The host's part: raises a gesture as two fingers (pinch, swipe) or a tap would.</summary>
        public static void Raise(string gesture, Gesture g)
        {
            switch (gesture)
            {
                case "pinchin": On_PinchIn?.Invoke(g); break;
                case "pinchout": On_PinchOut?.Invoke(g); break;
                case "swipe": On_Swipe2Fingers?.Invoke(g); break;
                case "doubletap": On_DoubleTap?.Invoke(g); break;
            }
        }
    }
}
