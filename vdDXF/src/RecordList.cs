/*
 * Returns the handle of the first block record with the given name, or an empty string if none
 * match.
 */
namespace vdDXF {
    class RecordList : VectorDraw.Generics.vdArray<BlkRecord> {
        public string FindHandleFromBlockTable(string name) {
            foreach (BlkRecord entry in this) {
                if (entry.name == name) return entry.handle;
            }
            return "";
        }
    }
}
