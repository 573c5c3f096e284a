/*
 * Pairs an id and a value with a display label, reached through getter and setter methods.
 */
using System;

namespace jaldemex
{
    public class SelectedItem
    {
        private object id;
        private object value;
        private string label;

        public String getLabel()
        {
            return label;
        }
        public void setLabel(String label)
        {
            this.label = label;
        }
        public object getId()
        {
            return id;
        }
        public void setId(object id)
        {
            this.id = id;
        }
        public object getValue()
        {
            return value;
        }
        public void setValue(Object value)
        {
            this.value = value;
        }

        /// <summary>
        /// id starts as an empty string, but value stays null until setValue is called.
        /// </summary>
        public SelectedItem()
        {
            this.id = "";
            this.label = "";
        }
        /// <summary>
        /// List and combo boxes show an item's ToString() by default, so they display the label.
        /// </summary>
        public override String ToString()
        {
            return this.label;
        }
    }
}
