/*
 * Supplies the iOS Facebook implementation, getting the IOSFacebook component and adding one if
 * none exists.
 */
using FB;

namespace Facebook
{
    public class IOSFacebookLoader : CompiledFacebookLoader
    {
        protected override IFacebook fb
        {
            get
            {
                return FBComponentFactory.GetComponent<IOSFacebook>(IfNotExist.AddNew);
            }
        }
    }
}
