/*
 * Builds a two-column table of labels and editors, one row per binding-schema entry. Each editor
 * is data-bound to the column named by the entry's tag in the application's DataTable.
 * CreateControl picks the editor from the entry's type. Init must run after the controller exists.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using style_maker;

namespace StyleBuilderUI {
  /// <summary>
  /// The settings tab: one control per style parameter, bound to the application's binding table.
  /// </summary>
  public class SettingsInspector : UserControl {
    public const String FadeOutMinTag = "StkFadeOutMin";

    protected TableLayoutPanel m_layout;

    public SettingsInspector() {
      m_layout = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true, Padding = new Padding(6) };
      AutoScroll = true;
      Controls.Add(m_layout);
    }

    /// <summary>
    /// StkFadeOutMin gets no control of its own: it is the fade-out factor's minimum.
    /// </summary>
    public void Init(ApplicationController appController) {
      DataTable table = (DataTable)appController.AppInterface.GetBindingDataSource();
      foreach(UIManager.BindingSchema entry in UIManager.BindingSchema.table) {
        if(entry.tag == FadeOutMinTag)
          continue;
        Control control = CreateControl(entry, table);
        control.Name = entry.tag;
        // The label comes from the tag. StkFadeOutFactor becomes StrokeFadeOutFactor, then a space
        // goes before each inner capital, giving "Stroke Fade Out Factor"; Txt is dropped.
        m_layout.Controls.Add(new Label { Text = Regex.Replace(entry.tag.Replace("Stk", "Stroke").Replace("Txt", ""), "(\\B[A-Z])", " $1"), AutoSize = true, Anchor = AnchorStyles.Left });
        m_layout.Controls.Add(control);
        // Binding Minimum to the StkFadeOutMin column keeps the factor's box from going below that
        // stored minimum.
        if(entry.tag == "StkFadeOutFactor")
          control.DataBindings.Add("Minimum", table, FadeOutMinTag);
      }
    }

    protected static Control CreateControl(UIManager.BindingSchema entry, DataTable table) {
      Control control;
      String property;
      if(entry.type == typeof(Boolean)) {
        control = new CheckBox();
        property = "Checked";
      } else if(entry.type == typeof(Color)) {
        Button button = new Button();
        button.Click += (s, e) => {
          using(ColorDialog dialog = new ColorDialog { Color = button.BackColor }) {
            if(dialog.ShowDialog() == DialogResult.OK)
              button.BackColor = dialog.Color;
          }
        };
        control = button;
        property = "BackColor";
      } else if(entry.type == typeof(String)) {
        control = new TextBox();
        property = "Text";
      } else {
        // Every other type gets a spin box from 0 to 1000. Decimal shows two places and steps by
        // 0.1; other types step by whole units.
        Boolean isDecimal = entry.type == typeof(Decimal);
        control = new NumericUpDown { Maximum = 1000, DecimalPlaces = isDecimal ? 2 : 0, Increment = isDecimal ? 0.1m : 1m };
        property = "Value";
      }
      // Text boxes write back when they are validated on losing focus; other editors write on each
      // change. The color button writes when the dialog sets its BackColor.
      control.DataBindings.Add(new Binding(property, table, entry.tag, true, (control is TextBox) ? DataSourceUpdateMode.OnValidation : DataSourceUpdateMode.OnPropertyChanged));
      return control;
    }
  }
}
