// Stands in for the maker's support server (feedback and bulletin services) and licence server,
// which are not available: feedback is stored in a file, bulletins are served from a data file,
// and every licence activation is refused.
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using LicenseActivation;
using LicenseModels;
using Ralderel.PSupport;

namespace SupportServer
{
    /// <summary>
    /// One instance serves every call, one call at a time, so the feedback file needs no lock.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class SupportService : IFeedbackService, IBulletinService, IApplicationService
    {
        readonly string bulletinsFile;
        readonly string feedbackFile;

        public SupportService(string bulletinsFile, string feedbackFile)
        {
            this.bulletinsFile = bulletinsFile;
            this.feedbackFile = feedbackFile;
        }

        /// <summary>
        /// Opens the FeedbackService, BulletinService and ApplicationService endpoints (basic HTTP)
        /// under the base address.
        /// </summary>
        public static ServiceHost Open(Uri baseAddress, string bulletinsFile, string feedbackFile)
        {
            var host = new ServiceHost(new SupportService(bulletinsFile, feedbackFile), baseAddress);
            host.AddServiceEndpoint(typeof(IFeedbackService), new BasicHttpBinding(), "FeedbackService");
            host.AddServiceEndpoint(typeof(IBulletinService), new BasicHttpBinding(), "BulletinService");
            host.AddServiceEndpoint(typeof(IApplicationService), new BasicHttpBinding(), "ApplicationService");
            host.Open();
            return host;
        }

        /// <summary>
        /// Appends the feedback to the feedback file; its new id is its position there.
        /// </summary>
        public int AddFeedback(string productName, string version, Feedback feedback)
        {
            var doc = File.Exists(feedbackFile) ? XDocument.Load(feedbackFile) : new XDocument(new XElement("Feedbacks"));
            int id = doc.Root.Elements().Count() + 1;
            doc.Root.Add(new XElement("Feedback",
                new XAttribute("ID", id), new XAttribute("Product", productName ?? ""), new XAttribute("Version", version ?? ""),
                new XAttribute("Type", feedback.Type), new XAttribute("Time", DateTime.UtcNow),
                new XElement("Title", feedback.Title), new XElement("Description", feedback.Description),
                new XElement("Responder", feedback.Responder ?? ""), new XElement("Contact", feedback.ResponderContact ?? "")));
            doc.Save(feedbackFile);
            return id;
        }

        /// <summary>
        /// The bulletins of the data file for this product, version and culture that are current
        /// now; times go out as UTC ticks.
        /// </summary>
        public Bulletin[] GetBulletins(string productName, string version, string cultureName)
        {
            long now = DateTime.UtcNow.Ticks;
            return XDocument.Load(bulletinsFile).Root.Elements("Bulletin")
                .Where(e => (string)e.Attribute("Product") == productName
                    && (version ?? "").StartsWith((string)e.Attribute("Version") ?? "")
                    && (cultureName ?? "").StartsWith((string)e.Attribute("Culture") ?? "", StringComparison.OrdinalIgnoreCase))
                .Select(e => new Bulletin
                {
                    ID = (int)e.Attribute("ID"),
                    Type = (BulletinType)Enum.Parse(typeof(BulletinType), (string)e.Attribute("Type") ?? "Info"),
                    Title = (string)e.Attribute("Title"),
                    Content = e.Value,
                    Url = (string)e.Attribute("Url"),
                    Culture = (string)e.Attribute("Culture"),
                    BeginTime = ((DateTime)e.Attribute("Begin")).ToUniversalTime().Ticks,
                    EndTime = ((DateTime)e.Attribute("End")).ToUniversalTime().Ticks,
                })
                .Where(b => b.BeginTime <= now && now < b.EndTime)
                .ToArray();
        }

        /// <summary>
        /// Always refuses: only the maker's licence server can issue a licence.
        /// </summary>
        public LicenseInfo Activate(string userSN, string licenseSN, string deviceSN, string mode)
        {
            return null;
        }
    }
}
