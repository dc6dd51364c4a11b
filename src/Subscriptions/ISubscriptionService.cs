/*
 * Declares a WCF service contract for a session-based subscription service, where
 * SessionMode.Required runs every call inside one session. Login is the only initiating operation,
 * so it must come first on a new proxy, and any other call made before it fails. Logout is
 * terminating and ends the session. In between, the client can track events, set or fetch a
 * license, and read subscriber, time and latest product data. The Action and ReplyAction strings
 * fix the message names on the wire, so they must match the service.
 */
using System;
using System.IO.Packaging;
using System.Security.Cryptography;
using Sa2ubcasl2uyxpoxyj85;

#pragma warning disable CS1591
namespace Subscriptions
{
    /// <summary>Defines the contracts of communications between your application and web services.</summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.ralderel.example", SessionMode=System.ServiceModel.SessionMode.Required, ConfigurationName="ISubscriptionService")]
    public interface ISubscriptionService {
        
        /// <summary>
        /// Sends the product code and version, the subscriber credentials and the equipment serial
        /// and info, and returns an int.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsInitiating=true, IsTerminating=false, Action="http://ws.ralderel.example/ISubscriptionService/Login", ReplyAction="http://ws.ralderel.example/ISubscriptionService/LoginResponse")]
        int Login(string productCode, string productVersion, string subscriberSN, string subscriberPassword, string equipmentSN, string equipmentInfo);

        /// <summary>
        /// After this terminating call the session is over, so any further calls need a new proxy
        /// and another Login.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, IsTerminating=true, Action="http://ws.ralderel.example/ISubscriptionService/Logout", ReplyAction="http://ws.ralderel.example/ISubscriptionService/LogoutResponse")]
        void Logout();

        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, IsTerminating=false, Action="http://ws.ralderel.example/ISubscriptionService/TrackEvent", ReplyAction="http://ws.ralderel.example/ISubscriptionService/TrackEventResponse")]
        int TrackEvent(string name, string content);

        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, IsTerminating=false, Action="http://ws.ralderel.example/ISubscriptionService/SetLicense", ReplyAction="http://ws.ralderel.example/ISubscriptionService/SetLicenseResponse")]
        int SetLicense(string licenseSN);

        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, IsTerminating=false, Action="http://ws.ralderel.example/ISubscriptionService/GetLicense", ReplyAction="http://ws.ralderel.example/ISubscriptionService/GetLicenseResponse")]
        LicenseModels.ElementToken GetLicense();

        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, IsTerminating=false, Action="http://ws.ralderel.example/ISubscriptionService/GetSubscriber", ReplyAction="http://ws.ralderel.example/ISubscriptionService/GetSubscriberResponse")]
        Subscriber GetSubscriber();

        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, IsTerminating=false, Action="http://ws.ralderel.example/ISubscriptionService/GetTimestamp", ReplyAction="http://ws.ralderel.example/ISubscriptionService/GetTimestampResponse")]
        System.DateTime GetTimestamp();

        /// <summary>
        /// Takes a product code, like Login's first argument, and returns a Product.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, IsTerminating=false, Action="http://ws.ralderel.example/ISubscriptionService/GetLatestProduct", ReplyAction="http://ws.ralderel.example/ISubscriptionService/GetLatestProductResponse")]
        Product GetLatestProduct(string productCode);
    }
}
#pragma warning restore CS1591
