/*
 * Lets a user reorder a WPF ListView by dragging a row onto another. A left-button press records
 * the pointer and the row under it; moving past the system drag distance with the button held
 * starts a move drag carrying that row's item. A drop finds the source by IndexOf and the target
 * row under the pointer, moves the item and raises OnDropMapRefresh.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LANTEREL.UIComponent.DragUI
{
    /// <summary>
    /// WPF ListView 안에서 항목을 끌어 놓아 순서를 바꾼다. ListView 의 ItemsSource 는 ObservableCollection&lt;T&gt;
    /// 이어야 하고, 놓으면 그 컬렉션 안에서 항목을 옮긴(Move) 뒤 OnDropMapRefresh 로 바뀐 컬렉션을 알린다.
    /// </summary>
    public class ListViewDragDropManager<T> where T : class
    {
        public delegate void MapRefreshEventHandler(ObservableCollection<T> items);
        public event MapRefreshEventHandler OnDropMapRefresh;

        private ListView m_listView;
        private Point m_startPoint;
        /// <summary>
        /// -1 means no drag is pending; a press on a row sets it and starting the drag clears it.
        /// </summary>
        private int m_dragIndex = -1;

        public ListViewDragDropManager(ListView lv)
        {
            // Goes through the property setter so the handlers are attached.
            ListView = lv;
        }

        public bool ShowDragAdorner { get; set; }

        public double DragAdornerOpacity { get; set; }

        /// <summary>
        /// 바꾸면 앞의 ListView 에서 마우스·끌어놓기 처리기를 떼고 새 ListView 에 붙인다.
        /// </summary>
        public ListView ListView
        {
            get { return m_listView; }
            set
            {
                // Reassigning the same list returns early so handlers are not attached twice.
                if (m_listView == value) return;
                if (m_listView != null)
                {
                    m_listView.PreviewMouseLeftButtonDown -= ListView_PreviewMouseLeftButtonDown;
                    m_listView.PreviewMouseMove -= ListView_PreviewMouseMove;
                    m_listView.DragOver -= ListView_DragOver;
                    m_listView.Drop -= ListView_Drop;
                }
                m_listView = value;
                if (m_listView != null)
                {
                    m_listView.AllowDrop = true;
                    m_listView.PreviewMouseLeftButtonDown += ListView_PreviewMouseLeftButtonDown;
                    m_listView.PreviewMouseMove += ListView_PreviewMouseMove;
                    m_listView.DragOver += ListView_DragOver;
                    m_listView.Drop += ListView_Drop;
                }
            }
        }

        private ObservableCollection<T> Items
        {
            // Null when ItemsSource is not an ObservableCollection<T>; mouse moves and drops then
            // do nothing.
            get { return m_listView.ItemsSource as ObservableCollection<T>; }
        }

        private void ListView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_startPoint = e.GetPosition(m_listView);
            // A press outside every row leaves -1, so no drag starts from empty space.
            m_dragIndex = IndexUnder(e.GetPosition);
        }

        private void ListView_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (m_dragIndex < 0 || e.LeftButton != MouseButtonState.Pressed || Items == null) return;
            Vector moved = e.GetPosition(m_listView) - m_startPoint;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance) return;

            int dragIndex = m_dragIndex;
            // Cleared before DoDragDrop, which blocks until the drag ends, so further moves in the
            // same press start no second drag.
            m_dragIndex = -1;
            DragDrop.DoDragDrop(m_listView, Items[dragIndex], DragDropEffects.Move);
        }

        private void ListView_DragOver(object sender, DragEventArgs e)
        {
            // Only data of type T is accepted; anything else gets DragDropEffects.None.
            e.Effects = e.Data.GetDataPresent(typeof(T)) ? DragDropEffects.Move : DragDropEffects.None;
        }

        private void ListView_Drop(object sender, DragEventArgs e)
        {
            ObservableCollection<T> items = Items;
            T dragged = e.Data.GetData(typeof(T)) as T;
            if (items == null || dragged == null) return;

            // With [A, B, C], dragging A onto C gives oldIndex 0 and newIndex 2, and Move yields
            // [B, C, A].
            int oldIndex = items.IndexOf(dragged);
            int newIndex = IndexUnder(e.GetPosition);
            // 항목 아래 빈 곳에 놓으면 맨 끝으로 옮긴다.
            if (newIndex < 0) newIndex = items.Count - 1;
            // An item missing from the collection, or dropped on its own row, changes nothing and
            // raises no event.
            if (oldIndex < 0 || oldIndex == newIndex) return;

            items.Move(oldIndex, newIndex);
            e.Effects = DragDropEffects.Move;
            if (OnDropMapRefresh != null)
            {
                OnDropMapRefresh(items);
            }
        }

        /// <summary>
        /// 마우스 아래 항목의 위치(없으면 -1). getPosition 은 이벤트 인자의 GetPosition 이다.
        /// </summary>
        private int IndexUnder(Func<IInputElement, Point> getPosition)
        {
            // Each row's container reports the pointer in its own coordinates and is hit-tested
            // against its size; rows without a generated container, such as ones virtualized off
            // screen, are skipped.
            for (int i = 0; i < m_listView.Items.Count; i++)
            {
                ListViewItem container = m_listView.ItemContainerGenerator.ContainerFromIndex(i) as ListViewItem;
                if (container == null) continue;
                Point p = getPosition(container);
                if (new Rect(0, 0, container.ActualWidth, container.ActualHeight).Contains(p)) return i;
            }
            return -1;
        }
    }
}
