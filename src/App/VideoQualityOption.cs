/*
 * Plain data holder for one selectable download quality: a numeric tag, quality, format, extension
 * and resolution. The write-only internal aliases Code, Category and Title forward to iTag,
 * Extension and Resolution. ToString returns the display text, so list controls without a template
 * show format and quality.
 */
namespace App {

    sealed 
        class VideoQualityOption {
        
        private int iTagValue;
        
        private string quality;
        
        private string format;
        
        private string extension;
        
        private string resolution;

        public int iTag  {
            get { 
                return iTagValue;
            }
            set {
                iTagValue = value;
            }
        }

        /// <summary>
        /// Write-only alias: setting Code sets iTag, and no getter exists.
        /// </summary>
        internal int Code { set { iTag = value; } }

        public string Quality {
            get { 
                return quality;
            }
            set {
                quality = value;
            }
        }

        public string Format {
            get { 
                return format;
            }
            set {
                format = value;
            }
        }

        public string Extension {
            get { 
                return extension;
            }
            set {
                extension = value;
            }
        }

        internal string Category { set { Extension = value; } }

        public string Resolution {
            get { 
                return resolution;
            }
            set {
                resolution = value;
            }
        }

        internal string Title { set { Resolution = value; } }

        public override string ToString() { return FormatDisplayText(); }

        /// <summary>
        /// Joins two fixed StringConstants pieces with Format and Quality. A null Format or Quality
        /// is concatenated as an empty string, not an exception.
        /// </summary>
        public string FormatDisplayText() {
            return string.Concat(
                StringConstants.Get(18127), 
                this.Format, 
                StringConstants.Get(18148), 
                this.Quality
                );
        }

        public VideoQualityOption() {
        }
    }
}
