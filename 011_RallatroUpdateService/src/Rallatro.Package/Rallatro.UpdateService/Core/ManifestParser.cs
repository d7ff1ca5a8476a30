/*
 * Turns raw manifest bytes into typed manifest objects and rejects any that are malformed or built
 * for another processor architecture. Each of the three public parsers calls the generic
 * ParseManifest, then checks the sections it needs, and re-throws any InvalidManifestException
 * with a prefix naming which manifest failed. ParseManifest turns deserialisation errors into
 * InvalidManifestException but read errors into UpdateException. The wrappers do not catch
 * UpdateException, so those errors reach the caller unchanged.
 */
using System;
using System.IO;
using System.Text;

using Rallatro.UpdateService.Xsd;
using Rallatro.UpdateService.Xsd.Plugins;
using Rallatro.UpdateService.Xsd.Product;
using Rallatro.UpdateService.Xsd.Updater;
using Rallatro.Utils;

namespace Rallatro.UpdateService.Core
{
	/// <summary>
	/// Выполняет разбор манифестов из XML-документов.
	/// </summary>
	class ManifestParser
	{
		/// <summary>
		/// Имя файла манифеста самообновления.
		/// </summary>
		public const string UPDATER_MANIFEST_FILE_NAME = "Rallatro-UpdaterManifest.xml";
		/// <summary>
		/// Имя файла манифеста обновления продукта.
		/// </summary>
		public const string PRODUCT_MANIFEST_FILE_NAME = "Rallatro-ProductManifest.xml";
		/// <summary>
		/// Имя файла манифеста обновления внешних модулей.
		/// </summary>
		public const string PLUGINS_MANIFEST_FILE_NAME = "Rallatro-PluginsManifest.xml";
		/// <summary>
		/// Имя файла с подписью для манифеста обновления продукта.
		/// </summary>
		public const string PRODUCT_MANIFEST_SIGNATURE_FILE_NAME = "Rallatro-ProductManifest.signature";
		/// <summary>
		/// Возвращает кодировку, используемую при чтении XML-документов манифестов.
		/// </summary>
		public static readonly Encoding ManifestEncoding = Encoding.UTF8;

		/// <summary>
		/// Выполняет разбор манифеста самообновления.
		/// </summary>
		public static UpdaterManifest ParseUpdaterManifest(byte[] contents, Encoding encoding, ProcessorArchitectureType processorArchitecture)
		{
			// Only InvalidManifestException is caught and given a prefix; an UpdateException from
			// a read failure passes through untouched.
			try
			{
				UpdaterManifest manifest = ParseManifest<UpdaterManifest>(contents, encoding, processorArchitecture);

				if (manifest.Updater == null)
					throw new InvalidManifestException("Отсутствует секция 'updater'.");

				if (String.IsNullOrEmpty(manifest.Updater.VersionString))
					throw new InvalidManifestException("Не задана версия.");

				// A null signature and a zero-length signature are both treated as missing.
				if (manifest.Updater.Signature == null || manifest.Updater.Signature.Length == 0)
					throw new InvalidManifestException("Не задана цифровая подпись.");

				if (manifest.Updater.Distribution == null)
					throw new InvalidManifestException("Отсутствует секция 'distribution'.");
				if (String.IsNullOrEmpty(manifest.Updater.Distribution.Location))
					throw new InvalidManifestException("Не задано расположение установщика самообновления.");

				return manifest;
			}
			catch (InvalidManifestException excp)
			{
				// Only the message text is carried into the new exception, so the inner exception
				// and its stack trace are dropped.
				throw new InvalidManifestException("Ошибка при чтении манифеста самообновления. " + excp.Message);
			}
		}

		/// <summary>
		/// Выполняет разбор манифеста обновления продукта.
		/// </summary>
		public static ProductManifest ParseProductManifest(byte[] contents, Encoding encoding, ProcessorArchitectureType processorArchitecture)
		{
			try
			{
				ProductManifest manifest = ParseManifest<ProductManifest>(contents, encoding, processorArchitecture);
				
				// Only the presence of these sections is checked here; what the components contain
				// is not validated.
				if (manifest.Product == null)
					throw new InvalidManifestException("Отсутствует секция 'product'.");
				if (manifest.Product.Components == null)
					throw new InvalidManifestException("Отсутствует секция 'component'.");

				return manifest;
			}
			catch (InvalidManifestException excp)
			{
				throw new InvalidManifestException("Ошибка при чтении манифеста обновления продукта. " + excp.Message);
			}
		}

		/// <summary>
		/// Выполняет разбор манифеста обновления внешних модулей.
		/// </summary>
		public static PluginsManifest ParsePluginsManifest(byte[] contents, Encoding encoding, ProcessorArchitectureType processorArchitecture)
		{
			try
			{
				// No section checks here: a plugins manifest with no plugin list still parses, and
				// PluginsUpdateChecker then reports no files to update.
				PluginsManifest manifest = ParseManifest<PluginsManifest>(contents, encoding, processorArchitecture);
				return manifest;
			}
			catch (InvalidManifestException excp)
			{
				throw new InvalidManifestException("Ошибка при чтении манифеста обновления внешних модулей. " + excp.Message);
			}
		}

		public static T ParseManifest<T>(byte[] contents, Encoding encoding,
			ProcessorArchitectureType processorArchitecture) where T : Manifest
		{
			// An empty array is rejected before any XML parsing is attempted.
			if (contents.Length == 0)
				throw new InvalidManifestException("Файл пуст.");

			T manifest;
			try
			{
				manifest = XmlParser.Parse<T>(contents, encoding);
			}
			catch (InvalidOperationException excp)
			{
				// Parse failures that arrive as InvalidOperationException become manifest errors,
				// so the calling wrapper can prefix them.
				throw new InvalidManifestException(excp.JoinMessages(" "));
			}
			catch (IOException excp)
			{
				// A read failure is reported as UpdateException instead, so it is not treated as a
				// bad manifest.
				throw new UpdateException("Ошибка чтения манифеста. " + excp.Message);
			}

			ProcessorArchitectureType architecture;
			try
			{
				// Enum.Parse is case-sensitive here; a missing or unrecognised architecture name
				// falls into the catch below.
				architecture = (ProcessorArchitectureType)Enum.Parse(
					typeof(ProcessorArchitectureType), manifest.ProcessorArchitecture);
			}
			catch
			{
				throw new InvalidManifestException("Архитектура процессора задана неверно.");
			}

			// Обновление предназначено для другой архитектуры процессора
			if (architecture != processorArchitecture)
			{
				// There is no special matching for Neutral: it matches only when the caller also
				// passes Neutral, as PluginsUpdateChecker does. For example, an x86 manifest
				// checked against amd64 fails here, and the message names the expected
				// architecture rather than the manifest's.
				throw new InvalidManifestException(String.Format(
					"Обновление не предназначено для архитектуры процессора {0}.", processorArchitecture));
			}
			
			return manifest;
		}
	}
}
