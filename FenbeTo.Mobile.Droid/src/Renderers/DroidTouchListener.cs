/*
 * On every touch the parent is told not to intercept, so a scrollable text field keeps its drag.
 * When the action carries the Up bit, the parent may intercept again. Returning false leaves
 * normal handling to the view.
 */
using System;
using Android.Views;
using Android.Runtime;

namespace FenbeTo.Mobile.Droid.Renderers
{
    public class DroidTouchListener : Java.Lang.Object, Android.Views.View.IOnTouchListener
    {
        public bool OnTouch(View v, MotionEvent e)
        {
            v.Parent?.RequestDisallowInterceptTouchEvent(true);

            var action = e.Action;

            if ((action & MotionEventActions.Up) != 0)
            {
                if ((e.ActionMasked & MotionEventActions.Up) != 0)
                    v.Parent?.RequestDisallowInterceptTouchEvent(false);
            }

            return false;
        }
    }
}
