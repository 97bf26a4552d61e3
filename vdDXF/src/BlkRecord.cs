/*
 * Holds a block record's name and handle as two strings.
 */
namespace vdDXF {
    class BlkRecord {
        public string name = "";
        public string handle = "";

        public BlkRecord(string _name, string _handle) {
            name = _name;
            handle = _handle;
        }
    }
}
