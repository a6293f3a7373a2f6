/*
 * Reads and changes zip archives on disk through the DotNetZip library, addressing entries by a
 * directory plus a file name. Each method opens the archive by path with UTF-8 entry names,
 * applies the password from the public fields when UsePassword is set, makes one change, then
 * saves and disposes the archive. No archive stays open between calls. Password and UsePassword
 * are the only state shared across calls, so set them before the call that needs them.
 */
using System;
using log4net;
using Ionic.Zlib;
using Ionic.Zip;
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace Cymevio.Common.Framework.Compress
{
	public sealed class IonicZip : ICompress, IDisposable
	{
			private readonly ILog logger = LogManager.GetLogger(typeof(IonicZip));
			#region IZip Members

			/// <summary>
			/// Applied to every opened archive, but only while UsePassword is true.
			/// </summary>
			public string Password;
			public bool UsePassword=false;

			/// <summary>
			/// Builds the path of an entry inside the archive, for example dir "docs" and fileName
			/// "a.txt" give "docs/a.txt". An empty dir gives the bare name. A null dir is not equal
			/// to string.Empty, so it gives "/a.txt".
			/// </summary>
			public string GetFileName(string dir, string fileName)
			{
				if (dir == string.Empty)
					return fileName;
				else
				{
					return dir + "/" + fileName;
				}
			}

			/// <summary>
			/// The archive is saved inside the using block, so this call writes an empty archive
			/// file; the password set here is not kept for later calls.
			/// </summary>
			public void CreateZipFile(string zipFilePath, string password)
			{
				using (ZipFile zip = new ZipFile(zipFilePath,Encoding.UTF8))
				{
					if (password != string.Empty)
					{
						zip.Password = password;
					}
					zip.Save();
				}
			}

			public void AddFile(string zipFilePath, string fileName, string directory, Stream stream)
			{
				// Rewinds so the entry gets the whole stream even if the caller has already read
				// from it. The stream must therefore be seekable.
				stream.Seek(0, SeekOrigin.Begin);
				using (ZipFile zip = new ZipFile(zipFilePath,Encoding.UTF8))
				{
					if (UsePassword)
						zip.Password = Password;

					// The entry is placed under the directory, with the name built by GetFileName.
					zip.AddEntry(GetFileName(directory, fileName), stream);
					zip.Save();
				}
			}

			public void DropFile(string zipFilePath, string fileName, string directory)
			{
				string curFile = GetFileName(directory, fileName);

				using (ZipFile zip = new ZipFile(zipFilePath,Encoding.UTF8))
				{
					if (UsePassword)
						zip.Password = Password;

					zip.RemoveEntry(curFile);
					zip.Save();
				}
			}

			/// <summary>
			/// Matches by prefix with StartsWith, so dirName "doc" returns both "doc/x.txt" and
			/// "document.txt". An empty dirName returns every entry.
			/// </summary>
			public List<string> GetFiles(string zipFilePath, string dirName)
			{
				List<string> fileNames = new List<string>();

				using (ZipFile zip = new ZipFile(zipFilePath,Encoding.UTF8))
				{
					if (UsePassword)
						zip.Password = Password;

					foreach (ZipEntry fileEntry in zip.Entries)
					{
						if (fileEntry.FileName.StartsWith(dirName))
						{
							fileNames.Add(fileEntry.FileName);
						}
					}
				}
				return fileNames;
			}

			public void AddFile(string zipFilePath, string filePath)
			{
				using (ZipFile zip = new ZipFile(zipFilePath,Encoding.UTF8))
				{
					if (UsePassword)
						zip.Password = Password;
					zip.AddFile(filePath);
					zip.Save();
				}
			}

			public void AddFile(string zipFilePath, string filePath, string fileName)
			{
				using (ZipFile zip = new ZipFile(zipFilePath,Encoding.UTF8))
				{
					if (UsePassword)
						zip.Password = Password;
					// The whole file is read into memory. When fileName is null or empty, the
					// source path itself becomes the entry name.
					zip.AddEntry(string.IsNullOrEmpty(fileName) ? filePath : fileName, File.ReadAllBytes(filePath));
					zip.Save();
				}
			}

			/// <summary>
			/// Unlike the stream AddFile overload, this uses UpdateEntry, so calling it twice with
			/// the same directory and name keeps one entry.
			/// </summary>
			public void SaveFile(string zipFile, string fileName, string directory, Stream stream)
			{
				stream.Seek(0, SeekOrigin.Begin);
				string curFile = GetFileName(directory, fileName);

				using (ZipFile zip = new ZipFile(zipFile,Encoding.UTF8))
				{
					if (UsePassword)
						zip.Password = Password;

					zip.UpdateEntry(curFile, stream);
					zip.Save();
				}
			}

			public void SaveFile(string zipFilePath, string fileName, string directory, string content)
			{
				using (ZipFile zip = new ZipFile(zipFilePath,Encoding.UTF8))
				{
					if (UsePassword)
						zip.Password = Password;

					// As with the stream overload, an existing entry of the same name is replaced.
					zip.UpdateEntry(GetFileName(directory, fileName), content);
					zip.Save();
				}
			}

			public void UpdateFile(string zipFilePath, string filePath, string directory)
			{
				using (ZipFile zip = new ZipFile(zipFilePath,Encoding.UTF8))
				{
					if (UsePassword)
						zip.Password = Password;

					// A missing source file is skipped without error, and the archive is still
					// saved unchanged.
					if (File.Exists(filePath))
						zip.UpdateFile(filePath, directory);
					zip.Save();
				}
			}

			public void AddDirectoryToZip(string zipFilePath, string dirPath, bool recursive, string password)
			{
				using (ZipFile zip = new ZipFile(zipFilePath,Encoding.UTF8))
				{
					// The UsePassword field takes priority, and the password argument is used only
					// when it is non-empty.
					if (UsePassword)
						zip.Password = Password;
					else
						if (password != string.Empty)
							zip.Password = password;

					zip.CompressionLevel = CompressionLevel.BestCompression;
					// Directory.GetFiles without a search option lists only the files directly in
					// dirPath. The empty directory argument puts them at the archive root.
					string[] fileNames = Directory.GetFiles(dirPath);
					zip.AddFiles(fileNames, string.Empty);
					zip.Save();
				}
			}

			public void ExractFile(string zipFilePath, string fileName, string targetFilePath, string password)
			{
				using (ZipFile zip = new ZipFile(zipFilePath,Encoding.UTF8))
				{
					if (UsePassword)
						zip.Password = Password;
					else
						if (password != string.Empty)
							zip.Password = password;

					// Compares names exactly and case-sensitively, so fileName must be the full
					// entry path, such as "docs/a.txt".
					foreach (ZipEntry e in zip)
					{
						if (e.FileName.Equals(fileName))
						{
							// CreateNew makes the call throw when the target file already exists.
							// When no entry matches, no file is created.
							using (FileStream fs = new FileStream(targetFilePath, FileMode.CreateNew, FileAccess.Write))
							{
								e.Extract(fs);
								return;
							}
						}
					}
				}
			}

			/// <summary>
			/// The entry is copied into memory before the archive is disposed, so the returned
			/// stream stays readable afterwards. It is rewound to the start, and the caller owns
			/// it.
			/// </summary>
			public Stream ExractFile(string zipFilePath, string fileName, string password)
			{
				using (ZipFile zip = new ZipFile(zipFilePath,Encoding.UTF8))
				{
					if (UsePassword)
						zip.Password = Password;
					else
						if (password != string.Empty)
							zip.Password = password;

					foreach (ZipEntry e in zip)
					{
						MemoryStream ms;
						if (e.FileName.Equals(fileName))
						{
							ms = new MemoryStream();
							e.Extract(ms);
							ms.Seek(0, SeekOrigin.Begin);
							return ms;
						}
					}
				}
				// Reached only when no entry name matches fileName.
				return null;
			}

			#endregion

			#region IDisposable Members
			//Flag: Has Dispose already been called?
			bool isDisposed;

			/// <summary>
			/// Only records the call, since the class holds no archive or stream between methods.
			/// </summary>
			public void Dispose()
			{
				if (!isDisposed)
				{
					isDisposed = true;
				}
			}

			#endregion

	}

}
