/*
 * Checks FormViewUtil on a bound FormView whose item row holds one control of each type. Text is
 * set on text-bearing controls, a drop-down is set by selection, and other types or missing names
 * are ignored. A null FormView is not caught, and a FormView with no row yields null from the
 * lookup.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Utilities.ControlUtils;
using Xunit;

namespace Utilities.Tests
{
    public class FormViewUtilTests
    {
        private static FormView Bind()
        {
            FormView form = new FormView();
            form.ItemTemplate = new CompiledTemplateBuilder(delegate(Control row)
            {
                DropDownList ddl = new DropDownList { ID = "ddl" };
                ddl.Items.Add("a");
                ddl.Items.Add("b");
                row.Controls.Add(new TextBox { ID = "txt" });
                row.Controls.Add(new Label { ID = "lbl" });
                row.Controls.Add(new Literal { ID = "lit" });
                row.Controls.Add(ddl);
                row.Controls.Add(new Button { ID = "btn" });
                row.Controls.Add(new HyperLink { ID = "lnk" });
                row.Controls.Add(new LinkButton { ID = "lbtn" });
                row.Controls.Add(new CheckBox { ID = "chk" });
            });
            // A FormView builds its ItemTemplate row only after it is bound to at least one item.
            form.DataSource = new int[1];
            form.DataBind();
            return form;
        }

        [Fact]
        public void SetsControlText()
        {
            FormView form = Bind();
            foreach (string name in new[] { "txt", "lbl", "lit", "btn", "lnk", "lbtn" })
            {
                FormViewUtil.SetControlText(form, name, "Acme");
                Control control = form.FindControl(name);
                // The Text property is read through reflection so one assertion covers all six
                // control types.
                Assert.Equal("Acme", control.GetType().GetProperty("Text").GetValue(control));
            }
            // For a DropDownList the text picks the item with that value instead of setting a
            // caption.
            FormViewUtil.SetControlText(form, "ddl", "b");
            Assert.Equal("b", ((DropDownList)form.FindControl("ddl")).SelectedValue);
            FormViewUtil.SetControlText(form, "chk", "Acme");
            FormViewUtil.SetControlText(form, "missing", "Acme");
            // A CheckBox is not a target of SetControlText, and an unknown name is ignored without
            // throwing.
            Assert.Equal("", ((CheckBox)form.FindControl("chk")).Text);
        }

        [Fact]
        public void LetsExceptionsThrough()
        {
            // Neither method guards against a null form, so the exception reaches the caller.
            Assert.Throws<NullReferenceException>(() => FormViewUtil.SetControlText(null, "lbl", "Acme"));
            Assert.Throws<NullReferenceException>(() => FormViewUtil.FindControl(null, "lbl"));
        }

        [Fact]
        public void FindsControlOrNull()
        {
            FormView form = Bind();
            Assert.IsType<Label>(FormViewUtil.FindControl(form, "lbl"));
            Assert.Null(FormViewUtil.FindControl(form, "missing"));
            // An unbound FormView has no item row to search, so the lookup gives null.
            Assert.Null(FormViewUtil.FindControl(new FormView(), "lbl"));
        }
    }
}
