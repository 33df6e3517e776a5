// Stand-in for the BrightIdeasSoftware list control (ObjectListView, OLVColumn, HeaderFormatStyle,
// ImageGetterDelegate): a WinForms ListView whose rows are objects; each ListViewItem keeps its row
// object in Tag, cell text is the column's AspectName read by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public delegate object ImageGetterDelegate(object rowObject);

    public class HeaderFormatStyle
    {
    }

    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public ImageGetterDelegate ImageGetter { get; set; }

        internal string GetAspectText(object rowObject)
        {
            if (rowObject == null || string.IsNullOrEmpty(AspectName))
                return string.Empty;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            Type type = rowObject.GetType();
            PropertyInfo property = type.GetProperty(AspectName, flags);
            object value = property != null ? property.GetValue(rowObject, null) : type.GetField(AspectName, flags)?.GetValue(rowObject);
            return value == null ? string.Empty : value.ToString();
        }
    }

    public class ObjectListView : ListView
    {
        private class Row
        {
            public object RowObject;
            public bool HasImage;
            public object Image;
        }

        private List<Row> rows = new List<Row>();
        private OLVColumn sortColumn;
        private OLVColumn groupColumn;
        private SortOrder groupOrder = SortOrder.Ascending;

        public IEnumerable Objects
        {
            get { return rows.Select(r => r.RowObject).ToList(); }
            set
            {
                rows = value == null ? new List<Row>() : value.Cast<object>().Select(o => new Row { RowObject = o }).ToList();
                // The image getter is asked once per row, in the order the objects were given.
                foreach (Row row in rows)
                    GetImage(row);
                RebuildItems();
            }
        }

        public void SetObjects(IEnumerable collection)
        {
            Objects = collection;
        }

        public void ClearObjects()
        {
            Objects = null;
        }

        public new void Sort()
        {
            sortColumn = GetColumn(0);
            RebuildItems();
        }

        public void BuildGroups(OLVColumn column, SortOrder order)
        {
            groupColumn = column;
            groupOrder = order;
            RebuildItems();
        }

        public OLVColumn GetColumn(int index)
        {
            return Columns[index] as OLVColumn;
        }

        public int SelectedIndex
        {
            // Read from the items, which keep their selection also before the control has a handle.
            get
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    if (Items[i].Selected)
                        return i;
                }
                return -1;
            }
            set
            {
                for (int i = 0; i < Items.Count; i++)
                    Items[i].Selected = i == value;
                if (value >= 0 && value < Items.Count)
                    Items[value].Focused = true;
            }
        }

        private object GetImage(Row row)
        {
            if (!row.HasImage)
            {
                OLVColumn imageColumn = Columns.OfType<OLVColumn>().FirstOrDefault(c => c.ImageGetter != null);
                if (imageColumn == null)
                    return null;
                row.Image = imageColumn.ImageGetter(row.RowObject);
                row.HasImage = true;
            }
            return row.Image;
        }

        private void RebuildItems()
        {
            IEnumerable<Row> ordered = rows;
            if (sortColumn != null)
                ordered = ordered.OrderBy(r => sortColumn.GetAspectText(r.RowObject), StringComparer.CurrentCulture);
            List<string> groupKeys = null;
            if (groupColumn != null)
            {
                groupKeys = ordered.Select(r => groupColumn.GetAspectText(r.RowObject)).Distinct().OrderBy(k => k, StringComparer.CurrentCulture).ToList();
                if (groupOrder == SortOrder.Descending)
                    groupKeys.Reverse();
                // Items follow the group order, so an item index is its place on screen.
                ordered = ordered.OrderBy(r => groupKeys.IndexOf(groupColumn.GetAspectText(r.RowObject)));
            }

            BeginUpdate();
            try
            {
                Items.Clear();
                Groups.Clear();
                Dictionary<string, ListViewGroup> groups = new Dictionary<string, ListViewGroup>();
                if (groupKeys != null)
                {
                    foreach (string key in groupKeys)
                    {
                        groups[key] = new ListViewGroup(key, key);
                        Groups.Add(groups[key]);
                    }
                }

                foreach (Row row in ordered.ToList())
                {
                    ListViewItem item = new ListViewItem { Tag = row.RowObject };
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        OLVColumn column = Columns[i] as OLVColumn;
                        string text = column != null ? column.GetAspectText(row.RowObject) : string.Empty;
                        if (i == 0)
                            item.Text = text;
                        else
                            item.SubItems.Add(text);
                    }

                    object image = GetImage(row);
                    if (image is int index)
                        item.ImageIndex = index;
                    else if (image is string key)
                        item.ImageKey = key;
                    if (groupKeys != null)
                        item.Group = groups[groupColumn.GetAspectText(row.RowObject)];
                    Items.Add(item);
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }
}
