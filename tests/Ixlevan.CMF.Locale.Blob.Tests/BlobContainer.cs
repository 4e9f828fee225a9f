using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Azure.Storage;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using Xamarin.Forms.Internals;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace Ixlevan.CMF.Locale.Blob.Tests
{
    /// <summary>
    /// A container in Azurite's blob service (AZURITE_BLOB_ENDPOINT, started by test.sh) that anyone
    /// may read and list, filled with the locale files; the app data folder (cache) is a new one.
    /// </summary>
    public sealed class BlobContainer : IAsyncLifetime
    {
        // Azurite's well-known development account.
        private const string AccountName = "devstoreaccount1";
        private const string AccountKey = "Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==";

        private BlobContainerClient container;

        public BlobContainer()
        {
            Environment.SetEnvironmentVariable("ESSENTIALS_APP_DATA_DIRECTORY", this.AppData);
        }

        public string AppData { get; } = Directory.CreateTempSubdirectory("locale-blob").FullName;

        public Uri Uri => this.container.Uri;

        public async Task InitializeAsync()
        {
            var endpoint = Environment.GetEnvironmentVariable("AZURITE_BLOB_ENDPOINT")
                ?? throw new InvalidOperationException("AZURITE_BLOB_ENDPOINT is not set: start Azurite's blob service as test.sh does");
            var service = new BlobServiceClient(new Uri(endpoint), new StorageSharedKeyCredential(AccountName, AccountKey));
            this.container = service.GetBlobContainerClient("locales-" + Guid.NewGuid().ToString("N"));
            await this.container.CreateAsync(PublicAccessType.BlobContainer);

            foreach (var (name, welcome) in new[] { ("v1/fr-FR.json", "Bienvenue (fr-FR)"), ("v1/fr.json", "Bienvenue (fr)"), ("v1/IT-it.json", "Benvenuto") })
            {
                await this.container.UploadBlobAsync(name, BinaryData.FromString($"{{ \"Welcome\": \"{welcome}\" }}"));
            }
        }

        public async Task DisposeAsync() => await this.container.DeleteIfExistsAsync();
    }

    /// <summary>
    /// The messages the locale logger writes through Xamarin.Forms' log while it is alive.
    /// </summary>
    internal sealed class LogCapture : LogListener, IDisposable
    {
        private readonly List<string> messages = new List<string>();

        public LogCapture() => Log.Listeners.Add(this);

        public IReadOnlyList<string> Messages
        {
            get
            {
                lock (this.messages)
                {
                    return this.messages.ToList();
                }
            }
        }

        public override void Warning(string category, string message)
        {
            lock (this.messages)
            {
                this.messages.Add(message);
            }
        }

        public void Dispose() => Log.Listeners.Remove(this);
    }

    /// <summary>
    /// Runs a class's tests in the order they are written: they share the process-wide locale
    /// singletons.
    /// </summary>
    public sealed class WrittenOrder : ITestCaseOrderer
    {
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases)
            where TTestCase : ITestCase =>
            testCases.OrderBy(testCase => testCase.TestMethod.Method.ToRuntimeMethod().MetadataToken);
    }
}
