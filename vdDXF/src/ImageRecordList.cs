/*
 * Stores image records, each tying a handle to an image handle, definition name and filename, in a
 * list searched linearly by handle or by definition name.
 */
namespace vdDXF {
    class ImageRecord {
        public string Handle = "";
        public string ImageHandle = "";
        public string DefName = "";
        public string ImageFilename = "";

        public ImageRecord(string _Handle, string _ImageHandle, string _DefName, string _ImageFilename) {
            Handle = _Handle;
            ImageHandle = _ImageHandle;
            DefName = _DefName;
            ImageFilename = _ImageFilename;
        }
    }

    class ImageRecordList : VectorDraw.Generics.vdArray<ImageRecord> {
        /// <summary>
        /// Reports only whether some record has this handle, not which one.
        /// </summary>
        public bool FindHandle(string handle) {
            foreach (ImageRecord entry in this) {
                if (entry.Handle == handle) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first match, so later duplicates are unreachable; null when none match.
        /// </summary>
        public ImageRecord FindDefName(string name) {
            foreach (ImageRecord entry in this) {
                if (entry.DefName == name) return entry;
            }
            return null;
        }
    }
}
