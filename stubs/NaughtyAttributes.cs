// Stand-in for the NaughtyAttributes plug-in: the inspector attributes the game's fields use; they do
// nothing at run time, as in the game.
using System;

namespace NaughtyAttributes
{
    [AttributeUsage(AttributeTargets.Method)] public class ButtonAttribute : Attribute { public ButtonAttribute(string text = null) { } }
    [AttributeUsage(AttributeTargets.Field)] public class BoxGroupAttribute : Attribute { public BoxGroupAttribute(string name = "") { } }
}
