using System;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using DortaTor.A2bSdk.Api;

namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// XmlSign provides the basic methods for cryptographically signing, verifying
    /// and time stamping XmlDocument objects.
    /// </summary>
    ///
    /// <remarks>
    /// When started the class opens a named RSA key container, which is created
    /// if it does not exist yet. The keypair held in it is used both for signing
    /// documents and for verifying their signatures.
    /// </remarks>
    public static class XmlSign
    {
        public static readonly string WarningMsg = "WARNING: Making modifications to this file \r\nmay result in the corruption of the data.\r\n\r\n";
        /// <summary>
        /// One keypair is shared by SignXml and VerifyXml, so a document only verifies against the
        /// key container it was signed with.
        /// </summary>
        private static RSACryptoServiceProvider rsaKey;

        /// <summary>
        /// Create the signing keypair if it doesn't already exist.
        /// </summary>
        static XmlSign()
        {
            const string KEYNAME = "p3admin";
            var cspParameters = new CspParameters { KeyContainerName = KEYNAME };
            // Opening the named container loads the stored keypair, or creates and persists a new
            // one on first use.
            rsaKey = new RSACryptoServiceProvider(cspParameters);
        }

        /// <summary>
        /// SignXml creates a cryptographic digital signature over the root node of an xmlDocument.
        /// The signature is embedded as a child of the root node.
        /// </summary>
        /// <param name="xmlDoc">the xml document to sign.</param>
        public static void SignXml(XmlDocument xmlDoc)
        {
            if (xmlDoc == null)
            {
                // A null document is reported as an ArgumentException rather than an
                // ArgumentNullException.
                throw new ArgumentException("config.xml not found in directory");
            }

            // Create and initialize a SignedXml object.
            var signedXml = new SignedXml(xmlDoc) { SigningKey = rsaKey };

            // sign the entire document with an enveloped signature.
            var reference = new Reference { Uri = "" };

            // transform envelopes this node as a non-signed child.
            var listOfTransforms = new XmlDsigEnvelopedSignatureTransform();
            // The enveloped transform leaves the Signature element out of the digest, so appending
            // it afterwards does not invalidate the signature.
            reference.AddTransform(listOfTransforms);

            signedXml.AddReference(reference);
            // The digest covers the document as it stands now, so any change made after this line,
            // including TimeStamp, breaks verification.
            signedXml.ComputeSignature();

            // appending the signature to the end of the root node.
            XmlElement xmlSignature = signedXml.GetXml();
            // With no root element the signature is computed but never attached, and the document
            // stays unsigned without any error.
            if (xmlDoc.DocumentElement != null)
            {
                xmlDoc.DocumentElement.AppendChild(xmlDoc.ImportNode(xmlSignature, true));
            }
        }

        /// <summary>
        /// VerifyXml() checks to see that one (and only one) embedded signature node exists in the document.
        /// If there are no signatures or too many signatures, then VerifyXml() returns false.
        /// </summary>
        /// <param name="xmlFile">file to have its signature verified.</param>
        /// <returns>true if an embedded signature checks out.</returns>
        public static bool VerifyXml(string xmlFile)
        {
            if (xmlFile == null)
            {
                throw new ArgumentException("config.xml not found");
            }

            // Load the passed XML file using its name.
            var xmlDoc = new XmlDocument();
            // A null resolver stops the loader from fetching external entities or DTDs named in
            // the file.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(xmlFile);

            // Create a new SignedXml object and pass it the XML document class.
            var signedXml = new SignedXml(xmlDoc);

            // Find the "Signature" node and create a new XmlNodeList object.
            XmlNodeList nodeList = xmlDoc.GetElementsByTagName("Signature");

            // Any element named Signature counts here, so an extra one anywhere in the file makes
            // verification fail.
            if (nodeList.Count <= 0)
            {
                // no digital signature exists.
                return false;
            }
            else if (nodeList.Count >= 2)
            {
                // multiple digital signatures.
                return false;
            }

            // Check that there is one signature.
            signedXml.LoadXml((XmlElement)nodeList[0]);

            // Check the signature and return the result.
            return signedXml.CheckSignature(rsaKey);
        }

        /// <summary>
        /// Timestamps the document.
        /// </summary>
        /// <param name="xmlDoc">The xml document object.</param>
        /// <param name="sprojectname">The name of the project associated with the signed date.</param>
        public static void TimeStamp(XmlDocument xmlDoc, string sprojectname)
        {
            // fetch current datetime.
            DateTime datetime = DateTime.Now;

            // create a timestamp block
            XmlElement xmlTimestamp = xmlDoc.CreateElement("Document");

            // appending the timestamp to the end of the root node.
            if (xmlDoc.DocumentElement != null)
            {
                // Call this before SignXml; a timestamp added after signing changes the signed
                // content.
                xmlDoc.DocumentElement.AppendChild(xmlTimestamp);
            }

            // create info block.
            XmlElement xmlInfo = xmlDoc.CreateElement("Info");
            xmlTimestamp.AppendChild(xmlInfo);
            xmlInfo.SetAttribute("Project", sprojectname);
            // The date is written in local time with the current culture's format, so the text
            // differs between machines.
            xmlInfo.SetAttribute("Date", datetime.ToString());
        }
    }
}
