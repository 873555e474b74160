/*
 * Checkbox column whose cells can be shown disabled. The column forces
 * DataGridViewCostomizeCheckCell as its template, and each cell ties Enabled to the inverse of
 * ReadOnly. When disabled, a cell paints its own background, border and a greyed unchecked box
 * instead of the standard rendering. Clone carries Enabled over, so rows made from the template
 * keep its state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace SFAdministrationTool.Web
{
    //
    // 無効表示ができるチェックボックス列
    //
    public class DataGridViewCostomizeCheckColumn : DataGridViewCheckBoxColumn
    {
        public DataGridViewCostomizeCheckColumn()
        {
            base.CellTemplate = new DataGridViewCostomizeCheckCell();
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                DataGridViewCostomizeCheckCell cell = value as DataGridViewCostomizeCheckCell;
                // Null is accepted; any cell of another type throws InvalidCastException.
                if (value != null && cell == null)
                {
                    throw new InvalidCastException();
                }
                base.CellTemplate = value;
            }
        }
    }

    //
    // 無効表示ができるチェックボックスセル
    //
    public class DataGridViewCostomizeCheckCell : DataGridViewCheckBoxCell
    {
        /// <summary>
        /// Always the inverse of base.ReadOnly, because only the ReadOnly setter writes it after
        /// construction.
        /// </summary>
        private bool enabled;

        public DataGridViewCostomizeCheckCell()
        {
            enabled = true;
        }

        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                // Goes through ReadOnly so the two stay opposite and the cell repaints.
                ReadOnly = !value;
            }
        }

        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;
                // Follows whatever base.ReadOnly reports after the assignment, not the raw value.
                enabled = !base.ReadOnly;
                if (this.DataGridView != null)
                {
                    // Repaints at once so the new look shows; a cell not yet in a grid skips this.
                    this.DataGridView.InvalidateCell(this);
                }
            }
        }

        public override object Clone()
        {
            DataGridViewCostomizeCheckCell cell = base.Clone() as DataGridViewCostomizeCheckCell;
            if (cell != null)
            {
                // Setting Enabled on the clone also sets its ReadOnly.
                cell.Enabled = Enabled;
            }
            return cell;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // A cell that belongs to no grid paints nothing.
            if (this.DataGridView == null)
            {
                return;
            }
            if (Enabled)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }

            // 背景を塗る
            if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
            {
                SolidBrush brush = new SolidBrush(cellStyle.BackColor);
                graphics.FillRectangle(brush, cellBounds);
                brush.Dispose();
            }

            // 枠線を描く
            if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border)
            {
                this.PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            }

            // 無効状態のチェックボックスを中央に描く
            Rectangle bounds = cellBounds;
            // Centres a 12 by 14 box: a 100 by 22 cell at (0,0) puts it at (44,4). The box is
            // always drawn unchecked, whatever the value.
            Point location = new Point(bounds.X + (bounds.Width - 12) / 2, bounds.Y + (bounds.Height - 14) / 2);
            CheckBoxRenderer.DrawCheckBox(graphics, location, CheckBoxState.UncheckedDisabled);
        }
    }
}
