/*
 * Pairs a text label with an optional image as one selectable item, and ToString returns the label
 * so code that shows items by their string form displays the text.
 */
using System;
using System.Drawing;

namespace SELDABEX
{
    public class comboItem
    {
        private Image _Img = null;//图标
        private string _Text = null;

        public Image Img
        {
            set
            {
                // Returning early on an equal value skips only the store, so it has no other
                // effect.
                if (_Img == value)
                    return;
                _Img = value;
            }
            get
            {
                return this._Img;
            }
        }

        public string Text
        {
            set
            {
                if (_Text == value)
                    return;
                _Text = value;
            }
            get
            {
                return this._Text;
            }
        }

        /// <summary>
        /// Gives null when no text was ever set.
        /// </summary>
        public override String ToString()
        {
            return this._Text;
        }

        public comboItem()
        {
        }
        public comboItem(string text)
            : this()
        {
            this.Text = text;
        }
        /// <summary>
        /// Chains through the text constructor, so Text is assigned before Img.
        /// </summary>
        public comboItem(string text, Image img)
            : this(text)
        {
            this.Img = img;
        }
    }
}
