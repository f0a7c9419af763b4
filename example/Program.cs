/*
 * Reads order lines from standard input, binds them to a DataList, fills each row's controls and
 * then runs a second pass that acts as the postback: it formats the entries, computes amounts,
 * marks unpaid rows and prints one line per row. The running total goes into the footer label.
 * Both passes find controls by the IDs the templates give them, so those IDs must match. A one-row
 * FormView then shows the first argument.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;
using Utilities.ControlUtils;

namespace Utilities.Example
{
    /// <summary>
    /// Does a page's part: binds the order lines read from standard input ("date;qty;price;paid")
    /// to a DataList, works its rows with DataListUtil as a postback handler would, and puts the
    /// customer named by the argument into a FormView.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            // A fixed culture makes parsing and formatting the same on every machine, so
            // "1,234.50" reads as 1234.50 and not as a differently grouped number.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            List<string[]> lines = new List<string[]>();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Blank lines are skipped so they never become rows. Every other line must hold at
                // least four fields, because fields[3] is read below.
                if (line.Trim() != "") lines.Add(line.Split(';'));
            }
            DataList list = new DataList();
            list.ItemTemplate = new CompiledTemplateBuilder(delegate(Control row)
            {
                row.Controls.Add(new TextBox { ID = "txtDate" });
                row.Controls.Add(new TextBox { ID = "txtQty" });
                row.Controls.Add(new TextBox { ID = "txtPrice" });
                row.Controls.Add(new Label { ID = "lblAmount" });
                row.Controls.Add(new CheckBox { ID = "chkPaid" });
            });
            list.FooterTemplate = new CompiledTemplateBuilder(delegate(Control row) { row.Controls.Add(new Label { ID = "lblTotal" }); });
            list.DataSource = lines;
            // The templates only create empty controls, so the values are copied in by the loop
            // that follows.
            list.DataBind();
            foreach (DataListItem item in list.Items)
            {
                // Items are created in data source order, so ItemIndex picks this row's own
                // fields.
                string[] fields = lines[item.ItemIndex];
                DataListUtil.SetDataListTextBoxText(item, "txtDate", fields[0]);
                DataListUtil.SetDataListTextBoxText(item, "txtQty", fields[1]);
                DataListUtil.SetDataListTextBoxText(item, "txtPrice", fields[2]);
                DataListUtil.SetDataListCheckBox(item, "chkPaid", fields[3].Trim() == "yes");
            }
            // The postback: format the entries, work out each amount and the total.
            decimal total = 0;
            foreach (DataListItem item in list.Items)
            {
                DataListUtil.FormatDataListTextBoxDate(item, "txtDate");
                DataListUtil.FormatDataListTextBoxNumber(item, "txtPrice");
                // Reading after formatting works because grouped text such as "1,234.50" still
                // parses. For example, qty "3" and price "2.5" give 3 × 2.50 = 7.5.
                decimal amount = DataListUtil.GetDataListTextBoxNumber(item, "txtQty") * DataListUtil.GetDataListCellNumber(item, "txtPrice");
                DataListUtil.SetDataListLabelText(item, "lblAmount", amount.ToString());
                // amount.ToString() gives plain text such as "7.5", which is then reformatted in
                // place to "7.50".
                DataListUtil.FormatDataListCellNumber(item, "lblAmount");
                bool paid = DataListUtil.GetDataListCheckBoxValue(item, "chkPaid");
                if (!paid) DataListUtil.SetDataListControlBackColor(item, "lblAmount", Color.LightPink);
                // A paid line can no longer be changed, so its check box is hidden.
                DataListUtil.HideDataListControl(item, "chkPaid", !paid);
                total += amount;
                Label lblAmount = (Label)item.FindControl("lblAmount");
                // The date appears twice: once re-read and printed as yyyy-MM-dd, and once as the
                // formatted text the control now shows.
                Console.WriteLine("{0:yyyy-MM-dd} | {1} | {2} | {3} | {4} | {5}{6}",
                    DataListUtil.GetDataListTextBoxDate(item, "txtDate"),
                    DataListUtil.GetDataListCellText(item, "txtDate"),
                    DataListUtil.GetDataListCellText(item, "txtQty"),
                    DataListUtil.GetDataListCellText(item, "txtPrice"),
                    DataListUtil.GetDataListCellText(item, "lblAmount"),
                    paid ? "paid" : "unpaid",
                    lblAmount.BackColor.IsEmpty ? "" : " (" + lblAmount.BackColor.Name + ")");
            }
            // A footer item exists only because FooterTemplate was set above.
            DataListItem footer = DataListUtil.GetDataListFooterItem(list);
            DataListUtil.SetDataListCellNumber(footer, "lblTotal", total);
            Console.WriteLine("Total: " + DataListUtil.GetDataListCellText(footer, "lblTotal"));

            FormView form = new FormView();
            form.ItemTemplate = new CompiledTemplateBuilder(delegate(Control row) { row.Controls.Add(new Label { ID = "lblCustomer" }); });
            // A FormView creates its item row only when bound to one data item, so a single
            // placeholder string is supplied.
            form.DataSource = new string[] { "" };
            form.DataBind();
            // The customer name comes from the first command-line argument, so at least one
            // argument is needed.
            FormViewUtil.SetControlText(form, "lblCustomer", args[0]);
            Console.WriteLine("Customer: " + ((Label)FormViewUtil.FindControl(form, "lblCustomer")).Text);
        }
    }
}
