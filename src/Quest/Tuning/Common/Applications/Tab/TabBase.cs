/*
 * Declares the callback type for showing a tab, taking an aIsFirstTime flag.
 */
namespace Quest.Tuning.Common.Applications.Tab
{
    public delegate void DTabShowAction(bool aIsFirstTime);
}
