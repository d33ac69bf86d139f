// Stand-in for the Xceed.Wpf.Toolkit namespace, which no package served here provides.
// RollTheDice.cs names it in a using directive and uses none of its types, so it is empty.
namespace Xceed.Wpf.Toolkit
{
}
