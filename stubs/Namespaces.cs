// Stand-in for two namespaces that src/GameSetup.cs imports: DoozyUI (a UI asset) and
// UnityEngine.Purchasing (Unity IAP). Nothing from either is called. A namespace with no members
// declares nothing in C#, so each holds one unused internal placeholder for the using to compile.
namespace DoozyUI
{
    internal static class DoozyUIPlaceholder
    {
    }
}

namespace UnityEngine.Purchasing
{
    internal static class PurchasingPlaceholder
    {
    }
}
