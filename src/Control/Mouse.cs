/*
 * Tracks the cursor position and a pressed flag for each Windows Forms mouse button. Every move,
 * press or release stores the new state first and then calls OnMouse with the position and the
 * button dictionary itself. A handler therefore reads the same live table that the setters change,
 * not a copy.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using HumanLikeBattleRobots.Logic;

namespace HumanLikeBattleRobots.Control
{
    static class Mouse
    {
        static Vec2f position = new Vec2f(0,0);
        static Dictionary<MouseButtons, bool> buttonDown = new Dictionary<MouseButtons,bool>();

        public delegate void OnMouseHandler(Vec2f position, Dictionary<MouseButtons, bool> buttonDown);
        public static OnMouseHandler OnMouse;

        public static void Initialize()
        {
            // Unlike Keyboard.Initialize, this does not clear the table, so calling it again
            // leaves existing flags as they are; ContainsKey skips repeated enum values.
            foreach (MouseButtons button in Enum.GetValues(typeof(MouseButtons)))
                if (!buttonDown.ContainsKey(button))
                    buttonDown.Add(button, false);
        }

        public static Vec2f Position
        {
            get
            {
                return position;
            }
        }

        public static void Move(int X, int Y)
        {
            position.X = X;
            position.Y = Y;

            if (OnMouse != null)
                OnMouse(Position, buttonDown);
        }

        public static void SetButtonDown(MouseButtons button)
        {
            buttonDown[button] = true;

            if (OnMouse != null)
                OnMouse(Position, buttonDown);

        }

        public static void SetButtonUp(MouseButtons button)
        {
            buttonDown[button] = false;
            if (OnMouse != null)
                OnMouse(Position, buttonDown);
        }
    }
}
