/*
 * Lists the source trees that an Xcode project file reference can be relative to, with fixed
 * numbers 0 to 5.
 */
namespace UnityEditor.XCodeEditor
{
    public enum TreeEnum
    {
        ABSOLUTE = 0,
        GROUP = 1,
        BUILT_PRODUCTS_DIR = 2,
        DEVELOPER_DIR = 3,
        SDKROOT = 4,
        SOURCE_ROOT = 5
    }
}
