using UnityEngine.Purchasing;

namespace Crusher.Core
{
    /// <summary>
    /// Initialises the store and keeps its extensions, through which purchases are restored.
    /// </summary>
    public class InAppManager : IStoreListener
    {
        public IExtensionProvider ExtensionProvider { get; private set; }

        public InAppManager()
        {
            UnityPurchasing.Initialize(this);
        }

        public void OnInitialized(IExtensionProvider extensions)
        {
            ExtensionProvider = extensions;
        }
    }
}
