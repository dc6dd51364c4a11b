using Ralderel.PSupport;

namespace BulletinViewModels
{
    /// <summary>
    /// One bulletin as the bulletin strip shows it.
    /// </summary>
    internal class BulletinViewModel
    {
        public BulletinViewModel(Bulletin bulletin)
        {
            Bulletin = bulletin;
        }

        public Bulletin Bulletin { get; }
    }
}
