/*
 * Static helpers that read, format and write the values of controls inside one DataList row, each
 * looking the control up by ID with FindControl on the given item. Every helper that takes a
 * control name wraps its work in a catch-all. A missing control, a wrong control type or text that
 * will not parse therefore yields a default (empty string, 0, DateTime.Today, false) or leaves the
 * control unchanged. Numbers are written as "#,##0.00", which Convert.ToDecimal parses back under
 * the same culture, so formatting and reading can alternate across postbacks.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Utilities.ControlUtils
{
    public class DataListUtil
    {
        public DataListUtil()
        {
        }
        /// <summary>
        /// Returns the text of a TextBox or Label, or the SelectedValue of a DropDownList; any
        /// other control type, a missing control or an exception gives an empty string.
        /// </summary>
        public static string GetDataListCellText(DataListItem item, string controlName)
        {
            try
            {
                Control control = item.FindControl(controlName);
                if (control != null)
                {
                    if (control is TextBox) return ((TextBox)control).Text;
                    if (control is Label) return ((Label)control).Text;
                    if (control is DropDownList) return ((DropDownList)control).SelectedValue;
                }
            }
            catch
            {
            }
            return "";
        }
        /// <summary>
        /// The hard cast makes a control that is not a TextBox throw, and that is caught, so the
        /// result is 0, the same as for empty or non-numeric text; e.g. "1,234.50" parses to
        /// 1234.50 under a culture that groups with commas.
        /// </summary>
        public static decimal GetDataListTextBoxNumber(DataListItem item, string controlName)
        {
            try
            {
                TextBox Txt = (TextBox)item.FindControl(controlName);
                if (Txt != null)
                {
                    return Convert.ToDecimal(Txt.Text);
                }
            }
            catch
            {
            }
            return 0;
        }
        /// <summary>
        /// Unlike GetDataListTextBoxNumber, the type is tested with is, so a Label is read too and
        /// a DropDownList or other control falls through to 0.
        /// </summary>
        public static decimal GetDataListCellNumber(DataListItem item, string controlName)
        {
            try
            {
                Control control = item.FindControl(controlName);
                if (control != null)
                {
                    if (control is TextBox) return Convert.ToDecimal(((TextBox)control).Text);
                    if (control is Label) return Convert.ToDecimal(((Label)control).Text);
                }
            }
            catch
            {
            }
            return 0;
        }
        /// <summary>
        /// Empty or unparseable text, or a control that is not a TextBox, yields DateTime.Today, so
        /// a failed read and an entry of today's date return the same value.
        /// </summary>
        public static DateTime GetDataListTextBoxDate(DataListItem item, string controlName)
        {
            try
            {
                TextBox Txt = (TextBox)item.FindControl(controlName);
                if (Txt != null)
                {
                    return Convert.ToDateTime(Txt.Text);
                }
            }
            catch
            {
            }
            return DateTime.Today;
        }
        public static void FormatDataListTextBoxDate(DataListItem item, string controlName)
        {
            try
            {
                TextBox Txt = (TextBox)item.FindControl(controlName);
                if (Txt != null)
                {
                    // Empty text is left empty. Other text is rewritten with a two-digit year,
                    // e.g. "2024-03-05" becomes "05-Mar-24", and that string must parse again on
                    // the next postback, so a year that two digits would put in another century
                    // keeps all four, e.g. "05-Mar-1925".
                    if (Txt.Text != "")
                    {
                        DateTime date = Convert.ToDateTime(Txt.Text);
                        // ToFourDigitYear expands the last two digits through the calendar's
                        // two-digit-year window, and when that gives back the same year the short
                        // form parses to the same date.
                        bool twoDigits = System.Globalization.DateTimeFormatInfo.CurrentInfo.Calendar.ToFourDigitYear(date.Year % 100) == date.Year;
                        Txt.Text = date.ToString(twoDigits ? "dd-MMM-yy" : "dd-MMM-yyyy");
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Tries the last entry of Items first, then scans the DataList's direct child controls,
        /// casting each to DataListItem, and returns the first footer found, or null when there is
        /// none.
        /// </summary>
        public static DataListItem GetDataListFooterItem(DataList datalist)
        {
            if (datalist.Items.Count > 0)
            {
                DataListItem item = datalist.Items[datalist.Items.Count - 1];
                if (item.ItemType == ListItemType.Footer) return item;
            }
            foreach (DataListItem D in datalist.Controls)
            {
                if (D != null)
                {
                    if (D.ItemType == ListItemType.Footer) return D;

                }
            }
            return null;
        }
        /// <summary>
        /// Rewrites the text as a grouped number with two decimals, e.g. "1234.5" becomes
        /// "1,234.50" under en-US settings; empty text stays empty, so an unfilled box is not
        /// turned into "0.00".
        /// </summary>
        public static void FormatDataListTextBoxNumber(DataListItem item, string controlName)
        {
            try
            {
                TextBox Txt = (TextBox)item.FindControl(controlName);
                if (Txt != null)
                {
                    if (Txt.Text != "") Txt.Text = Convert.ToDecimal(Txt.Text).ToString("#,##0.00");
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Same rewrite as FormatDataListTextBoxNumber, also applied to a Label; other control
        /// types are left as they are.
        /// </summary>
        public static void FormatDataListCellNumber(DataListItem item, string controlName)
        {
            try
            {
                Control control = item.FindControl(controlName);
                if (control != null)
                {
                    if (control is TextBox)
                    {
                        if (((TextBox)control).Text != "")
                        {
                            ((TextBox)control).Text = Convert.ToDecimal(((TextBox)control).Text).ToString("#,##0.00");
                        }
                    }
                    else if (control is Label)
                    {
                        if (((Label)control).Text != "")
                        {
                            ((Label)control).Text = Convert.ToDecimal(((Label)control).Text).ToString("#,##0.00");
                        }
                    }
                }
            }
            catch
            {
            }
        }
        public static void SetDataListTextBoxText(DataListItem item, string controlName, string text)
        {
            try
            {
                TextBox Txt = (TextBox)item.FindControl(controlName);
                if (Txt != null) Txt.Text  =  text;
            }
            catch
            {
            }
        }
        /// <summary>
        /// The format rounds to two places and groups thousands, e.g. 0 gives "0.00" and -1234.567
        /// gives "-1,234.57".
        /// </summary>
        public static void SetDataListTextBoxNumber(DataListItem item, string controlName, decimal value)
        {
            try
            {
                TextBox Txt = (TextBox)item.FindControl(controlName);
                if (Txt != null) Txt.Text  =  value.ToString("#,##0.00");
            }
            catch
            {
            }
        }
        /// <summary>
        /// Cell form of SetDataListTextBoxNumber: a Label gets the same formatted text, and any
        /// other control type is left untouched.
        /// </summary>
        public static void SetDataListCellNumber(DataListItem item, string controlName, decimal value)
        {
            try
            {
                Control control = item.FindControl(controlName);
                if (control != null)
                {
                    if (control is TextBox) ((TextBox)control).Text  =  value.ToString("#,##0.00");
                    else if (control is Label) ((Label)control).Text  =  value.ToString("#,##0.00");
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// A control that is found but is not a Label makes the cast throw, which is caught, so
        /// nothing is written.
        /// </summary>
        public static void SetDataListLabelText(DataListItem item, string controlName, string text)
        {
            try
            {
                Label label = (Label)item.FindControl(controlName);
                if (label != null) label.Text  =  text;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns false for an unchecked box and also for a missing or non-CheckBox control.
        /// </summary>
        public static bool GetDataListCheckBoxValue(DataListItem item, string controlName)
        {
            try
            {
                CheckBox Chk = (CheckBox)item.FindControl(controlName);
                if (Chk != null) return Chk.Checked;
            }
            catch
            {
            }
            return false;
        }
        public static void SetDataListCheckBox(DataListItem item, string controlName, bool value)
        {
            try
            {
                CheckBox Chk = (CheckBox)item.FindControl(controlName);
                if (Chk != null) Chk.Checked  =  value;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Only a TextBox, Label or DropDownList gets the color; other controls keep theirs.
        /// </summary>
        public static void SetDataListControlBackColor(DataListItem item, string controlName, System.Drawing.Color color)
        {
            try
            {
                Control control = item.FindControl(controlName);
                if (control != null)
                {
                    if (control is TextBox)((TextBox)control).BackColor  =  color;
                    if (control is Label) ((Label)control).BackColor  =  color;
                    if (control is DropDownList) ((DropDownList)control).BackColor  =  color;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets Visible to the value passed, so true shows the control and false hides it; any
        /// control type works because Visible is defined on Control.
        /// </summary>
        public static void HideDataListControl(DataListItem item, string controlName, bool visible)
        {
            try
            {
                Control control = item.FindControl(controlName);
                if (control != null) control.Visible  = visible;
            }
            catch
            {
            }
        }
    }
}
