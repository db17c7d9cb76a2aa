/*
 * Finds the first control in a Windows Forms control tree whose Name, or whose string Tag, equals
 * a given value, or returns null. Both searches go depth first in collection order, so a
 * non-matching control's children are searched before its later siblings. The Control overloads
 * search only descendants and never test the starting control itself.
 */
using System.Windows.Forms;

namespace PELTANIX.Common.Extensions
{
    public static class WinFormExtensions
    {
        public static Control GetControlByName(this Control control, string controlName)
        {
            return GetControlByName(control.Controls, controlName);
        }
        
        public static Control GetControlByTag(this Control control, string tagName)
        {
            return GetControlByTag(control.Controls, tagName);
        }

        public static Control GetControlByName(this Control.ControlCollection controlCollection, string controlName)
        {
            Control foundControl = null;

            foreach (Control control in controlCollection)
            {
                if (control.Name == controlName)
                {
                    foundControl = control;
                }
                else if (control.HasChildren)
                {
                    foundControl = GetControlByName(control.Controls, controlName);
                }

                // Stops at the first hit; without the break, a later sibling's recursive call
                // would overwrite the found control with null.
                if (foundControl != null)
                {
                    break;
                }
            }

            return foundControl;
        }


        public static Control GetControlByTag(this Control.ControlCollection controlCollection, string tagName)
        {
            Control foundControl = null;

            foreach (Control control in controlCollection)
            {
                // A Tag counts only when its runtime type is exactly string and it is non-empty,
                // so an empty tagName never matches.
                if (control.Tag != null && control.Tag.GetType() == typeof(string) &&
                    control.Tag.ToString().Length > 0 &&
                    control.Tag.ToString() == tagName)
                {
                    foundControl = control;
                }
                else if (control.HasChildren)
                {
                    foundControl = GetControlByTag(control.Controls, tagName);
                }

                if (foundControl != null)
                {
                    break;
                }
            }

            return foundControl;
        }
    }
}
