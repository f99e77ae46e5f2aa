// Stand-in for the phone's Windows Runtime: Windows.ApplicationModel.Store. The app's store id is
// read from the setting CURRENT_APP_ID (an environment variable); Guid.Empty when it is unset.
using System;

namespace Windows.ApplicationModel.Store
{
    public static class CurrentApp
    {
        public static Guid AppId
        {
            get
            {
                Guid appId;
                Guid.TryParse(Environment.GetEnvironmentVariable("CURRENT_APP_ID"), out appId);
                return appId;
            }
        }
    }
}
