/*
 * Checks DataListUtil against a real one-row DataList under the en-US culture. Reads, writes,
 * in-place formatting, footer lookup, colouring and hiding are each tested on named controls. For
 * a missing name, a control of the wrong type, or text that does not parse, the helpers give
 * defaults ("", 0, today, false) or leave the control unchanged. xUnit builds a new instance for
 * each test, so every test gets its own freshly bound row.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;
using Utilities.ControlUtils;
using Xunit;

namespace Utilities.Tests
{
    public class DataListUtilTests
    {
        public DataListUtilTests()
        {
            // The expected strings such as "1,234.50" and "05-Mar-24" depend on the culture set
            // here.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }
        /// <summary>
        /// Binds a DataList of one row as a page does: a TextBox, Label, DropDownList and CheckBox
        /// per row, and a footer Label when a footer is asked for.
        /// </summary>
        private static DataList Bind(bool footer)
        {
            DataList list = new DataList();
            list.ItemTemplate = new CompiledTemplateBuilder(delegate(Control row)
            {
                DropDownList ddl = new DropDownList { ID = "ddl" };
                ddl.Items.Add("a");
                ddl.Items.Add("b");
                // The selection is made inside the template, so the row's drop-down reads as "b"
                // without any test setting it.
                ddl.SelectedValue = "b";
                row.Controls.Add(new TextBox { ID = "txt" });
                row.Controls.Add(new Label { ID = "lbl" });
                row.Controls.Add(ddl);
                row.Controls.Add(new CheckBox { ID = "chk" });
            });
            if (footer) list.FooterTemplate = new CompiledTemplateBuilder(delegate(Control row) { row.Controls.Add(new Label { ID = "lblTotal" }); });
            list.DataSource = new int[1];
            list.DataBind();
            return list;
        }
        /// <summary>
        /// As a field initializer this runs once per test instance, so values written by one test
        /// never reach another.
        /// </summary>
        private readonly DataListItem item = Bind(false).Items[0];

        [Fact]
        public void ReadsRowControls()
        {
            DataListUtil.SetDataListTextBoxText(item, "txt", "1,234.50");
            DataListUtil.SetDataListLabelText(item, "lbl", "12.5");
            DataListUtil.SetDataListCheckBox(item, "chk", true);
            Assert.Equal("1,234.50", DataListUtil.GetDataListCellText(item, "txt"));
            Assert.Equal("12.5", DataListUtil.GetDataListCellText(item, "lbl"));
            // For a DropDownList the cell text read is its selected value.
            Assert.Equal("b", DataListUtil.GetDataListCellText(item, "ddl"));
            Assert.Equal(1234.50m, DataListUtil.GetDataListTextBoxNumber(item, "txt"));
            Assert.Equal(12.5m, DataListUtil.GetDataListCellNumber(item, "lbl"));
            Assert.True(DataListUtil.GetDataListCheckBoxValue(item, "chk"));
            // The same text box is reused to check that ISO-style date text parses into a date.
            DataListUtil.SetDataListTextBoxText(item, "txt", "2024-03-05");
            Assert.Equal(new DateTime(2024, 3, 5), DataListUtil.GetDataListTextBoxDate(item, "txt"));
        }

        [Theory]
        [InlineData("missing")]
        [InlineData("chk")]
        public void ReadsOfMissingOrWrongControlGiveDefaults(string controlName)
        {
            // "missing" covers a name with no control, and "chk" covers a check box read as if it
            // held text.
            Assert.Equal("", DataListUtil.GetDataListCellText(item, controlName));
            Assert.Equal(0m, DataListUtil.GetDataListTextBoxNumber(item, controlName));
            Assert.Equal(0m, DataListUtil.GetDataListCellNumber(item, controlName));
            Assert.Equal(DateTime.Today, DataListUtil.GetDataListTextBoxDate(item, controlName));
            // For the check box read, "chk" is swapped for "lbl" so the wrong-type case is a Label
            // and not a real check box.
            Assert.False(DataListUtil.GetDataListCheckBoxValue(item, controlName == "chk" ? "lbl" : controlName));
        }

        [Fact]
        public void WritesRowControls()
        {
            DataListUtil.SetDataListTextBoxNumber(item, "txt", 1234.5m);
            Assert.Equal("1,234.50", ((TextBox)item.FindControl("txt")).Text);
            DataListUtil.SetDataListCellNumber(item, "lbl", 7m);
            Assert.Equal("7.00", ((Label)item.FindControl("lbl")).Text);
            // Each setter acts only on its own control type: writing label text to a TextBox, and
            // TextBox text to a Label, leaves both values as they were.
            DataListUtil.SetDataListLabelText(item, "txt", "x");
            DataListUtil.SetDataListTextBoxText(item, "lbl", "x");
            Assert.Equal("1,234.50", ((TextBox)item.FindControl("txt")).Text);
            Assert.Equal("7.00", ((Label)item.FindControl("lbl")).Text);
        }

        [Fact]
        public void FormatsEntriesInPlace()
        {
            DataListUtil.SetDataListTextBoxText(item, "txt", "1234.5");
            DataListUtil.FormatDataListTextBoxNumber(item, "txt");
            Assert.Equal("1,234.50", DataListUtil.GetDataListCellText(item, "txt"));
            DataListUtil.SetDataListLabelText(item, "lbl", "0.5");
            DataListUtil.FormatDataListCellNumber(item, "lbl");
            Assert.Equal("0.50", DataListUtil.GetDataListCellText(item, "lbl"));
            DataListUtil.SetDataListTextBoxText(item, "txt", "2024-03-05");
            DataListUtil.FormatDataListTextBoxDate(item, "txt");
            // Formatting a date gives a day-month-year text with a two-digit year, yet it must
            // still read back as the same date.
            Assert.Equal("05-Mar-24", DataListUtil.GetDataListCellText(item, "txt"));
            Assert.Equal(new DateTime(2024, 3, 5), DataListUtil.GetDataListTextBoxDate(item, "txt"));
            // A date from a different century must also keep its year after formatting and
            // re-reading.
            DataListUtil.SetDataListTextBoxText(item, "txt", "1925-03-05");
            DataListUtil.FormatDataListTextBoxDate(item, "txt");
            Assert.Equal(new DateTime(1925, 3, 5), DataListUtil.GetDataListTextBoxDate(item, "txt"));
        }

        [Theory]
        [InlineData("")]
        [InlineData("abc")]
        public void EmptyOrBadTextReadsAsDefaultAndStaysUnformatted(string text)
        {
            DataListUtil.SetDataListTextBoxText(item, "txt", text);
            DataListUtil.SetDataListLabelText(item, "lbl", text);
            Assert.Equal(0m, DataListUtil.GetDataListTextBoxNumber(item, "txt"));
            Assert.Equal(0m, DataListUtil.GetDataListCellNumber(item, "lbl"));
            Assert.Equal(DateTime.Today, DataListUtil.GetDataListTextBoxDate(item, "txt"));
            DataListUtil.FormatDataListTextBoxNumber(item, "txt");
            DataListUtil.FormatDataListCellNumber(item, "lbl");
            DataListUtil.FormatDataListTextBoxDate(item, "txt");
            // Text that fails to parse is left exactly as typed, and is not replaced by a
            // formatted zero or by today's date.
            Assert.Equal(text, DataListUtil.GetDataListCellText(item, "txt"));
            Assert.Equal(text, DataListUtil.GetDataListCellText(item, "lbl"));
        }

        [Fact]
        public void FindsFooterOrNull()
        {
            DataListItem footer = DataListUtil.GetDataListFooterItem(Bind(true));
            Assert.Equal(ListItemType.Footer, footer.ItemType);
            Assert.NotNull(footer.FindControl("lblTotal"));
            // With no FooterTemplate there is no footer item, and null comes back.
            Assert.Null(DataListUtil.GetDataListFooterItem(Bind(false)));
        }

        [Fact]
        public void ColoursAndHidesControls()
        {
            DataListUtil.SetDataListControlBackColor(item, "lbl", Color.Red);
            // The colour is applied to the Label only: the CheckBox keeps an empty BackColor.
            DataListUtil.SetDataListControlBackColor(item, "chk", Color.Red);
            Assert.Equal(Color.Red, ((Label)item.FindControl("lbl")).BackColor);
            Assert.True(((CheckBox)item.FindControl("chk")).BackColor.IsEmpty);
            // The flag is the visibility to set, so false hides the control and true shows it
            // again.
            DataListUtil.HideDataListControl(item, "lbl", false);
            Assert.False(item.FindControl("lbl").Visible);
            DataListUtil.HideDataListControl(item, "lbl", true);
            Assert.True(item.FindControl("lbl").Visible);
        }
    }
}
