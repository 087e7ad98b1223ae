using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALRATIA.Core.DxControl.ControlExtenders
{
	/// <summary>
	/// 도킹된 패널이 떠 있는 창(부동 윈도우)으로 분리되었다가 다시 붙을 때 쓰는 창
	/// </summary>
	public interface IFloaty
	{
		string Text { get; set; }
		/// <summary>
		/// 패널이 원래 자리로 다시 도킹된 뒤 발생
		/// </summary>
		event EventHandler Docking;
	}

	/// <summary>
	/// 폼에 도킹된 패널을 손잡이 컨트롤(제목 라벨 등)로 끌어 떠 있는 창으로 분리하고,
	/// 그 창을 닫거나 손잡이를 두 번 누르면 원래 자리로 되돌린다.
	/// </summary>
	public class DockExtender
	{
		private readonly Form m_host;

		public DockExtender(Form host)
		{
			m_host = host;
		}

		/// <summary>
		/// 패널을 부동 윈도우로 분리할 수 있게 한다(분리 중에는 splitter 를 숨긴다).
		/// </summary>
		public IFloaty Attach(ScrollableControl dockedPanel, Control handle, Splitter splitter)
		{
			return new Floaty(m_host, dockedPanel, handle, splitter);
		}

		private class Floaty : Form, IFloaty
		{
			private readonly ScrollableControl m_panel;
			private readonly Splitter m_splitter;
			private Control m_dockParent;
			private DockStyle m_dockStyle;
			private Size m_dockSize;
			private int m_dockIndex;
			private Point m_dragStart;
			private bool m_dragging;

			public event EventHandler Docking;

			public Floaty(Form host, ScrollableControl panel, Control handle, Splitter splitter)
			{
				m_panel = panel;
				m_splitter = splitter;
				this.Owner = host;
				this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
				this.ShowInTaskbar = false;
				this.StartPosition = FormStartPosition.Manual;

				handle.MouseDown += new MouseEventHandler(handle_MouseDown);
				handle.MouseMove += new MouseEventHandler(handle_MouseMove);
				handle.MouseUp += new MouseEventHandler(handle_MouseUp);
				handle.DoubleClick += new EventHandler(handle_DoubleClick);
			}

			private void handle_MouseDown(object sender, MouseEventArgs e)
			{
				m_dragging = e.Button == MouseButtons.Left && !this.Visible;
				m_dragStart = e.Location;
			}

			private void handle_MouseUp(object sender, MouseEventArgs e)
			{
				m_dragging = false;
			}

			// 시스템 끌기 거리보다 멀리 끌면 분리한다.
			private void handle_MouseMove(object sender, MouseEventArgs e)
			{
				if (!m_dragging) return;
				Size drag = SystemInformation.DragSize;
				if (Math.Abs(e.X - m_dragStart.X) < drag.Width && Math.Abs(e.Y - m_dragStart.Y) < drag.Height) return;

				m_dragging = false;
				Point screen = ((Control)sender).PointToScreen(e.Location);
				Float(new Point(screen.X - m_dragStart.X, screen.Y - m_dragStart.Y));
			}

			private void handle_DoubleClick(object sender, EventArgs e)
			{
				if (this.Visible) DockBack();
			}

			// 닫기 버튼은 창을 없애지 않고 패널을 원래 자리로 되돌린다.
			protected override void OnFormClosing(FormClosingEventArgs e)
			{
				if (e.CloseReason == CloseReason.UserClosing && this.Visible)
				{
					e.Cancel = true;
					DockBack();
				}
				base.OnFormClosing(e);
			}

			private void Float(Point location)
			{
				// 되돌릴 때 같은 도킹 순서(부모의 자식 인덱스)와 크기를 되살린다.
				m_dockParent = m_panel.Parent;
				m_dockStyle = m_panel.Dock;
				m_dockSize = m_panel.Size;
				m_dockIndex = m_dockParent.Controls.GetChildIndex(m_panel);

				m_dockParent.Controls.Remove(m_panel);
				if (m_splitter != null) m_splitter.Visible = false;

				this.ClientSize = m_dockSize;
				this.Location = location;
				m_panel.Dock = DockStyle.Fill;
				this.Controls.Add(m_panel);
				this.Show();
			}

			private void DockBack()
			{
				this.Hide();
				this.Controls.Remove(m_panel);
				m_panel.Dock = m_dockStyle;
				m_panel.Size = m_dockSize;
				m_dockParent.Controls.Add(m_panel);
				m_dockParent.Controls.SetChildIndex(m_panel, m_dockIndex);
				if (m_splitter != null) m_splitter.Visible = true;

				if (Docking != null)
				{
					Docking(this, EventArgs.Empty);
				}
			}
		}
	}
}
