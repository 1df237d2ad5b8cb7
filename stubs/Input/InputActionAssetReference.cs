/*
 * Stand-in for the experimental Input System's InputActionAssetReference: the base of generated
 * wrappers such as PlayerInput, holding the asset they read.
 */
namespace UnityEngine.Experimental.Input
{
    public abstract class InputActionAssetReference
    {
        protected InputActionAssetReference()
        {
        }

        protected InputActionAssetReference(InputActionAsset asset)
        {
            this.asset = asset;
        }

        public InputActionAsset asset { get; protected set; }

        public abstract void MakePrivateCopyOfActions();
    }
}
