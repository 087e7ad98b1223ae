/*
 * Works in two phases: Load copies each legend item's symbol into m_edits, and the list selection
 * then binds the selected copy to the editing controls in both directions, with m_isFilling
 * separating loading the controls from reacting to them. OK copies the edits back into the items,
 * rebuilds the layer's scheme from the items' categories, sets the label field, refreshes the
 * legend and redraws the feature layer. Cancel closes without touching the layer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DotSpatial.Controls;
using DotSpatial.Symbology;
using ZALRATIA.Core.GeoCommon.Constants;
using ZALRATIA.Core.LegendSchema.IUSchema;
using LANTEREL.UIComponent.Properties;

namespace LANTEREL.UIComponent.Controls
{
    /// <summary>
    /// 레이어 속성: 레이어의 범례 항목마다 채우기·외곽선 색과 사용 여부, 외곽선 두께, 점 크기와 모양을,
    /// 그리고 라벨 필드를 고친다. 고친 값은 사본에 모았다가 확인을 누를 때만 적용한다.
    /// 범례 항목(LgndItem)은 분류의 복제본을 고치므로, 적용할 때 그 복제본들로 레이어 심볼 체계의 분류를
    /// 바꿔 넣은 뒤 MapLayer.LegendRefresh 로 범례를 다시 만든다.
    /// </summary>
    public class frmLgndProperty : Form
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private MapLayer m_MapLayer;
        /// <summary>
        /// 범례 항목과 같은 순서의 심볼 사본.
        /// </summary>
        private List<GeometrySymbolDefinition> m_edits;
        /// <summary>
        /// True while lvItems_SelectedIndexChanged pushes a copy's values into the controls, so the
        /// change events this raises are not written back into the copy.
        /// </summary>
        private bool m_isFilling;

        private IContainer components = null;
        private ListView lvItems;
        private Button btnFillColor;
        private CheckBox chkUseFill;
        private Button btnOutlineColor;
        private CheckBox chkUseOutline;
        private NumericUpDown nudOutlineWidth;
        private NumericUpDown nudPointSize;
        private ComboBox cboPointShape;
        private ComboBox cboLabelField;
        private Label lblClassification;
        private Button btnOK;
        private Button btnCancel;

        public frmLgndProperty(MapLayer maplayer)
        {
            InitializeComponent();
            this.Icon = Resources.LANTEREL32I;
            this.m_MapLayer = maplayer;
        }

        private void frmLgndProperty_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = string.Format("레이어 속성 - {0}", m_MapLayer.LayerAliasName);
                m_edits = new List<GeometrySymbolDefinition>();
                // The index of each copy in m_edits must match its row in lvItems and its place in
                // this list, because SelectedEdit and btnOK_Click pair them by index.
                foreach (LgndItem item in m_MapLayer.FeatureLgndCategoryLegendItemList)
                {
                    GeometrySymbolDefinition edit = new GeometrySymbolDefinition();
                    // A separate object is filled, so changes made before Cancel stay off the
                    // item's symbol.
                    CopySymbol(item.GeometrySymbolDefinition, edit);
                    m_edits.Add(edit);
                    lvItems.Items.Add(string.IsNullOrEmpty(item.LegendText) ? "(기본)" : item.LegendText);
                }

                // 면은 채우기와 외곽선, 선은 선(외곽선)만, 점은 모두 쓴다.
                GeometryType geometryType = m_MapLayer.GeometryType;
                // Fill controls are off only for lines; polygons and points keep them.
                btnFillColor.Enabled = chkUseFill.Enabled = geometryType != GeometryType.Line;
                nudPointSize.Enabled = cboPointShape.Enabled = geometryType == GeometryType.Point;
                // Distinct drops the repeats GetValues returns when enum members share a value.
                // Binding can fire SelectedIndexChanged, which SymbolControl_Changed ignores here
                // because no row is selected yet.
                cboPointShape.DataSource = Enum.GetValues(typeof(SimplePointSymbolType)).Cast<SimplePointSymbolType>().Distinct().ToList();

                cboLabelField.DataSource = m_MapLayer.LabelFieldNameList.ToList();
                cboLabelField.SelectedItem = m_MapLayer.FeatureLgndCategory.LabelField;
                lblClassification.Text = string.Format("분류: {0} {1}", m_MapLayer.ClassificationType, m_MapLayer.UniqueFieldName);

                // Selecting the first row runs lvItems_SelectedIndexChanged, which loads that copy
                // into the controls.
                if (lvItems.Items.Count > 0) lvItems.Items[0].Selected = true;
            }
            catch (Exception ex)
            {
                log.Error(ex.TargetSite.Name, ex);
            }
        }

        private GeometrySymbolDefinition SelectedEdit
        {
            // MultiSelect is off, so index 0 is the only selected row; null when nothing is
            // selected, which each handler checks first.
            get { return lvItems.SelectedIndices.Count > 0 ? m_edits[lvItems.SelectedIndices[0]] : null; }
        }

        /// <summary>
        /// Used in both directions: item to copy on load, copy back to item on OK.
        /// </summary>
        private static void CopySymbol(GeometrySymbolDefinition from, GeometrySymbolDefinition to)
        {
            to.FillColor = from.FillColor;
            to.UseFillColor = from.UseFillColor;
            to.OutlineColor = from.OutlineColor;
            to.UseOutline = from.UseOutline;
            to.OutlineWidth = from.OutlineWidth;
            to.Size = from.Size;
            to.PointSize = from.PointSize;
            to.SimplePointSymbolType = from.SimplePointSymbolType;
        }

        /// <summary>
        /// 고른 항목의 사본 값을 편집 컨트롤에 채운다.
        /// </summary>
        private void lvItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            GeometrySymbolDefinition edit = SelectedEdit;
            if (edit == null) return;
            m_isFilling = true;
            btnFillColor.BackColor = edit.FillColor;
            chkUseFill.Checked = edit.UseFillColor;
            btnOutlineColor.BackColor = edit.OutlineColor;
            chkUseOutline.Checked = edit.UseOutline;
            // Width is capped at the control's maximum of 20, and point size is clamped into 1 to
            // 64, so a stored size of 100 shows as 64 and a size of 0 shows as 1.
            nudOutlineWidth.Value = Math.Min(nudOutlineWidth.Maximum, (decimal)edit.OutlineWidth);
            nudPointSize.Value = Math.Max(nudPointSize.Minimum, Math.Min(nudPointSize.Maximum, edit.PointSize));
            cboPointShape.SelectedItem = edit.SimplePointSymbolType;
            m_isFilling = false;
        }

        /// <summary>
        /// 편집 컨트롤의 값을 고른 항목의 사본에 쓴다.
        /// </summary>
        private void SymbolControl_Changed(object sender, EventArgs e)
        {
            // All non-color values are written at once, so after any control changes, a clamped
            // value from lvItems_SelectedIndexChanged is stored too: a size of 100 shown as 64
            // becomes 64.
            GeometrySymbolDefinition edit = SelectedEdit;
            if (edit == null || m_isFilling) return;
            edit.UseFillColor = chkUseFill.Checked;
            edit.UseOutline = chkUseOutline.Checked;
            edit.OutlineWidth = (double)nudOutlineWidth.Value;
            edit.PointSize = (int)nudPointSize.Value;
            // SelectedItem can be null before the shape list is bound, and the stored shape is
            // then kept.
            if (cboPointShape.SelectedItem != null) edit.SimplePointSymbolType = (SimplePointSymbolType)cboPointShape.SelectedItem;
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            GeometrySymbolDefinition edit = SelectedEdit;
            if (edit == null) return;
            // Both color buttons share this handler. The sender decides whether fill or outline is
            // set, and its BackColor serves as both the starting color and the swatch.
            Button button = (Button)sender;
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = button.BackColor;
                // Cancelling the color dialog leaves the copy and the swatch unchanged.
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                button.BackColor = dialog.Color;
                if (button == btnFillColor) edit.FillColor = dialog.Color;
                else edit.OutlineColor = dialog.Color;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                IList<LgndItem> items = m_MapLayer.FeatureLgndCategoryLegendItemList;
                for (int i = 0; i < items.Count; i++)
                {
                    // Items without a symbol are skipped, and their copies are dropped.
                    if (items[i].GeometrySymbolDefinition == null) continue;
                    CopySymbol(m_edits[i], items[i].GeometrySymbolDefinition);
                    // 항목의 분류 복제본에 심볼을 쓰고 미리보기를 다시 그린다.
                    items[i].IsChanged = true;
                }
                // Runs after the loop so the categories put into the new scheme already carry the
                // edited symbols.
                WriteBackCategories(items);

                // No selection is stored as an empty string.
                string labelField = (string)cboLabelField.SelectedItem ?? "";
                if (labelField != m_MapLayer.FeatureLgndCategory.LabelField)
                {
                    m_MapLayer.FeatureLgndCategory.LabelField = labelField;
                }
                m_MapLayer.LegendRefresh();
                m_MapLayer.GetFeatureLayer.Invalidate();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // On failure the error is only logged and the dialog stays open because Close is
                // not reached; symbols copied before the failure stay on the items.
                log.Error(ex.TargetSite.Name, ex);
            }
        }

        /// <summary>
        /// 범례 항목이 든 (고친) 분류 복제본으로 새 심볼 체계를 만들어 레이어의 Symbology 에 넣는다(MapTools 와 같은 방식).
        /// 순서는 범례 순서이다.
        /// </summary>
        private void WriteBackCategories(IList<LgndItem> items)
        {
            // Only polygon, line and point map layers are handled; any other layer keeps its
            // Symbology.
            ILayer layer = m_MapLayer.Layer;
            if (layer is IMapPolygonLayer)
            {
                IMapPolygonLayer polygonLayer = (IMapPolygonLayer)layer;
                PolygonScheme scheme = NewScheme<PolygonScheme>(polygonLayer.Symbology);
                // Each item's ObjectCategory must be an IPolygonCategory here; otherwise the cast
                // throws and btnOK_Click logs it.
                foreach (LgndItem item in items) scheme.AddCategory((IPolygonCategory)item.ObjectCategory);
                polygonLayer.Symbology = scheme;
            }
            else if (layer is IMapLineLayer)
            {
                IMapLineLayer lineLayer = (IMapLineLayer)layer;
                LineScheme scheme = NewScheme<LineScheme>(lineLayer.Symbology);
                foreach (LgndItem item in items) scheme.AddCategory((ILineCategory)item.ObjectCategory);
                lineLayer.Symbology = scheme;
            }
            else if (layer is IMapPointLayer)
            {
                IMapPointLayer pointLayer = (IMapPointLayer)layer;
                PointScheme scheme = NewScheme<PointScheme>(pointLayer.Symbology);
                foreach (LgndItem item in items) scheme.AddCategory((IPointCategory)item.ObjectCategory);
                pointLayer.Symbology = scheme;
            }
        }

        /// <summary>
        /// 기본 분류를 비운 새 심볼 체계. 분류 방식과 필드는 앞 체계의 것이다.
        /// </summary>
        private static T NewScheme<T>(IFeatureScheme previous) where T : IFeatureScheme, new()
        {
            T scheme = new T();
            scheme.ClearCategories();
            // Carrying over classification type and field keeps the new scheme describing the same
            // classification as before.
            scheme.EditorSettings.ClassificationType = previous.EditorSettings.ClassificationType;
            scheme.EditorSettings.FieldName = previous.EditorSettings.FieldName;
            return scheme;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 오른쪽 편집 영역에 "이름 + 컨트롤" 한 줄을 놓는다.
        /// </summary>
        private void AddRow(string caption, Control control, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            // Each label sits 4 pixels below its control's top so the text lines up with it;
            // labels go at x 230 and controls at x 320.
            label.Location = new Point(230, y + 4);
            label.Text = caption;
            control.Location = new Point(320, y);
            this.Controls.Add(label);
            this.Controls.Add(control);
        }

        /// <summary>
        /// HideSelection is off so the chosen row stays highlighted while focus is in the editing
        /// controls. The label field combo has no change handler and is read only on OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvItems = new ListView();
            this.btnFillColor = new Button();
            this.chkUseFill = new CheckBox();
            this.btnOutlineColor = new Button();
            this.chkUseOutline = new CheckBox();
            this.nudOutlineWidth = new NumericUpDown();
            this.nudPointSize = new NumericUpDown();
            this.cboPointShape = new ComboBox();
            this.cboLabelField = new ComboBox();
            this.lblClassification = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.lvItems.Columns.Add("범례", 190);
            this.lvItems.FullRowSelect = true;
            this.lvItems.HideSelection = false;
            this.lvItems.Location = new Point(12, 12);
            this.lvItems.MultiSelect = false;
            this.lvItems.Size = new Size(205, 236);
            this.lvItems.View = View.Details;
            this.lvItems.SelectedIndexChanged += new EventHandler(this.lvItems_SelectedIndexChanged);
            this.Controls.Add(this.lvItems);

            this.btnFillColor.Size = new Size(60, 23);
            this.btnFillColor.Click += new EventHandler(this.btnColor_Click);
            this.chkUseFill.Text = "사용";
            this.chkUseFill.Location = new Point(390, 12);
            this.chkUseFill.AutoSize = true;
            this.chkUseFill.CheckedChanged += new EventHandler(this.SymbolControl_Changed);
            this.btnOutlineColor.Size = new Size(60, 23);
            this.btnOutlineColor.Click += new EventHandler(this.btnColor_Click);
            this.chkUseOutline.Text = "사용";
            this.chkUseOutline.Location = new Point(390, 42);
            this.chkUseOutline.AutoSize = true;
            this.chkUseOutline.CheckedChanged += new EventHandler(this.SymbolControl_Changed);
            this.nudOutlineWidth.DecimalPlaces = 1;
            this.nudOutlineWidth.Increment = 0.5M;
            this.nudOutlineWidth.Maximum = 20;
            this.nudOutlineWidth.Size = new Size(60, 21);
            this.nudOutlineWidth.ValueChanged += new EventHandler(this.SymbolControl_Changed);
            this.nudPointSize.Minimum = 1;
            this.nudPointSize.Maximum = 64;
            this.nudPointSize.Size = new Size(60, 21);
            this.nudPointSize.ValueChanged += new EventHandler(this.SymbolControl_Changed);
            this.cboPointShape.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboPointShape.Size = new Size(120, 20);
            this.cboPointShape.SelectedIndexChanged += new EventHandler(this.SymbolControl_Changed);
            this.cboLabelField.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboLabelField.Size = new Size(120, 20);
            this.lblClassification.AutoSize = true;
            this.lblClassification.Location = new Point(230, 196);

            this.AddRow("채우기 색", this.btnFillColor, 12);
            this.Controls.Add(this.chkUseFill);
            this.AddRow("외곽선 색", this.btnOutlineColor, 42);
            this.Controls.Add(this.chkUseOutline);
            this.AddRow("외곽선 두께", this.nudOutlineWidth, 72);
            this.AddRow("점 크기", this.nudPointSize, 102);
            this.AddRow("점 모양", this.cboPointShape, 132);
            this.AddRow("라벨 필드", this.cboLabelField, 162);
            this.Controls.Add(this.lblClassification);

            this.btnOK.Location = new Point(306, 256);
            this.btnOK.Size = new Size(85, 32);
            this.btnOK.Text = "확인";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.Controls.Add(this.btnOK);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(397, 256);
            this.btnCancel.Size = new Size(85, 32);
            this.btnCancel.Text = "취소";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.Controls.Add(this.btnCancel);

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(494, 300);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLgndProperty";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "레이어 속성";
            this.Load += new EventHandler(this.frmLgndProperty_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
