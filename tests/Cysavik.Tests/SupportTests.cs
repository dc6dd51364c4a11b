/*
 * Runs the feedback, bulletin and activation clients against a support service hosted in-process
 * at a loopback address. The constructor picks a port, writes the bulletin file and opens the
 * host. Each test builds its clients through At, and Dispose aborts the host and deletes the
 * folder. xUnit makes a new instance for every test, so each test gets fresh data files and a
 * fresh host.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using BulletinClientProxies;
using BulletinViewModels;
using Cysavik.Utilities;
using FeedbackClientProxies;
using FeedbackDialogs;
using LicenseActivation;
using Ralderel.PSupport;
using Xunit;

namespace Cysavik.Tests
{
	/// <summary>
	/// Each test starts the support server stand-in on a free loopback port, with its data files in
	/// a folder of its own.
	/// </summary>
	public class SupportTests : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), "CysavikSupportTests-" + Guid.NewGuid().ToString("N"));
		readonly Uri baseAddress;
		readonly ServiceHost host;

		public SupportTests()
		{
			Directory.CreateDirectory(dir);
			// Listening on port 0 lets the operating system assign a free port; the listener is
			// stopped right away so the service host can bind that same port.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			// The trailing slash makes At resolve service names beneath /Cysavik/ rather than
			// replacing its last segment.
			baseAddress = new Uri($"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/Cysavik/");
			listener.Stop();

			string Day(int days) => DateTime.UtcNow.AddDays(days).ToString("o");
			string Bulletin(string title, string product, string version, string culture, int begin, int end) =>
				$"<Bulletin ID='1' Product='{product}' Version='{version}' Culture='{culture}' Type='Update' Begin='{Day(begin)}' End='{Day(end)}' Title='{title}'>text</Bulletin>";
			// Of the six bulletins only "current" has this product, any version and culture, and a
			// window (one day ago to one day ahead) containing now; each of the others differs
			// from it in exactly one respect.
			File.WriteAllText(Path.Combine(dir, "bulletins.xml"), "<Bulletins>"
				+ Bulletin("current", Info.ProductName, "", "", -1, 1)
				+ Bulletin("expired", Info.ProductName, "", "", -3, -1)
				+ Bulletin("coming", Info.ProductName, "", "", 1, 3)
				+ Bulletin("other product", "Other", "", "", -1, 1)
				+ Bulletin("other version", Info.ProductName, Info.Version + ".9", "", -1, 1)
				+ Bulletin("other culture", Info.ProductName, "", "xx", -1, 1)
				+ "</Bulletins>");
			host = SupportServer.SupportService.Open(baseAddress, Path.Combine(dir, "bulletins.xml"), Path.Combine(dir, "feedback.xml"));
		}

		public void Dispose()
		{
			host.Abort();
			Directory.Delete(dir, true);
		}

		EndpointAddress At(string service) => new EndpointAddress(new Uri(baseAddress, service));

		[Fact]
		public void FeedbackWithTitleAndDescriptionIsStoredUnderANewId()
		{
			// Both a title and a description must be non-blank.
			Assert.False(FeedbackSender.Check(new Feedback { Title = "t" }));
			Assert.False(FeedbackSender.Check(new Feedback { Title = " ", Description = "d" }));
			Assert.True(FeedbackSender.Check(new Feedback { Title = "t", Description = "d" }));

			FeedbackServiceClient client = new FeedbackServiceClient(new BasicHttpBinding(), At("FeedbackService"));
			// Each test starts in a new folder with no feedback file, so the first stored item
			// gets id 1 and the next gets id 2.
			Assert.Equal(1, FeedbackSender.Send(client, new Feedback { Type = FeedbackType.Bug, Title = "First", Description = "d" }));
			Assert.Equal(2, FeedbackSender.Send(client, new Feedback { Title = "Second", Description = "d" }));
			string stored = File.ReadAllText(Path.Combine(dir, "feedback.xml"));
			Assert.Contains("<Title>First</Title>", stored);
			Assert.Contains("Type=\"Bug\"", stored);
		}

		[Fact]
		public void BulletinsAreFilteredByProductVersionCultureAndTime()
		{
			var bulletins = BulletinFeed.Load(new BulletinServiceClient(new BasicHttpBinding(), At("BulletinService")));
			Assert.Equal(new[] { "current" }, bulletins.Select(b => b.Bulletin.Title));
			Assert.Equal(BulletinType.Update, bulletins[0].Bulletin.Type);

			// No answer from the server gives no bulletins, hence no strip.
			host.Abort();
			// The host is already aborted here, so the empty result shows that Load turns a failed
			// call into an empty list rather than an exception.
			Assert.Empty(BulletinFeed.Load(new BulletinServiceClient(new BasicHttpBinding(), At("BulletinService"))));
		}

		[Fact]
		public void ActivationIsRefusedAndNoLicenceExists()
		{
			IApplicationService service = ServiceChannelHelper.GetServiceChannel<IApplicationService>("NetTcpBinding_IApplicationService", At("ApplicationService"));
			Assert.Null(service.Activate("user", "licence", MachineIdentity.EquipmentSN, "user mode"));
			Assert.False(KeyRepository.VerifyProductByNameForLicenseKey() || KeyRepository.CysavikLicenseExists());
		}
	}
}
