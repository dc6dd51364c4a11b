using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using Cysavik.Utilities;
using Ralderel.PSupport;

namespace BulletinViewModels
{
    /// <summary>
    /// Fetches the bulletins for the bulletin strip.
    /// </summary>
    internal static class BulletinFeed
    {
        /// <summary>
        /// The bulletins the service has for this program's name, version and UI culture, one view
        /// model each; none when the service does not answer.
        /// </summary>
        public static List<BulletinViewModel> Load(IBulletinService service)
        {
            try
            {
                return (service.GetBulletins(Info.ProductName, Info.Version, CultureInfo.CurrentUICulture.Name) ?? new Bulletin[0])
                    .Select(b => new BulletinViewModel(b)).ToList();
            }
            catch (Exception ex) when (ex is CommunicationException || ex is TimeoutException)
            {
                return new List<BulletinViewModel>();
            }
        }
    }
}
