/*
 * Helpers for controls in a FormView, looked up by ID; unlike the DataList helpers, these catch no
 * exceptions.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Utilities.ControlUtils
{
    public class FormViewUtil
    {
        public FormViewUtil()
        {
        }
        /// <summary>
        /// The chained type tests give the value to the first matching type, and a DropDownList is
        /// set through SelectedValue; other or missing controls are ignored.
        /// </summary>
        public static void SetControlText(FormView form, string controlName, string value)
        {
            Control control = form.FindControl(controlName);
            if (control != null)
            {
                if (control is TextBox) ((TextBox)control).Text = value;
                else if (control is Label) ((Label)control).Text = value;
                else if(control is Literal) ((Literal)control).Text = value;
                else if (control is DropDownList) ((DropDownList)control).SelectedValue = value;
                else if (control is Button) ((Button)control).Text = value;
                else if (control is HyperLink) ((HyperLink)control).Text = value;
                else if (control is LinkButton) ((LinkButton)control).Text = value;

            }
        }
        /// <summary>
        /// When the FormView itself finds nothing, its current Row is searched as well, and null is
        /// returned if both fail or there is no Row.
        /// </summary>
        public static Control FindControl(FormView form, string controlName)
        {
            Control control = form.FindControl(controlName);
            if(control== null)
                if(form.Row !=null) control = form.Row.FindControl(controlName);
            return control;
        }
    }
}
