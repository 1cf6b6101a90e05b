/*
 * Data contract holding three strings: content_html, load_more_widget_html and continuation. Each
 * is a plain property over its own backing field, so a DataContract serializer can read or fill
 * it.
 */
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization.Formatters.Binary;


namespace YouViewer
{
    [DataContract]
    sealed class PlayListJsonObject
    {
        string _content_html;

        /// <summary>
        /// With no Name given, the member name is used as the key, so the incoming field must be
        /// spelled content_html exactly.
        /// </summary>
        [DataMember]
        internal string content_html
        {
            get {
                return _content_html;
            }
            set
            {
                _content_html = value;
            }
        }

        string _load_more_widget_html;

        [DataMember]
        internal string load_more_widget_html
        {
            get
            {
                return _load_more_widget_html;
            }
            set
            {
                _load_more_widget_html = value;
            }
        }

        string _continuation;

        [DataMember]
        internal string continuation
        {
            get
            {
                return _continuation;
            }
            set
            {
                _continuation = value;
            }
        }
    }
}
