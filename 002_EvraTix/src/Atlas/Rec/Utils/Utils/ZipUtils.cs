/*
 * Builds zip archives entirely in memory and returns them as base64 text. One helper packs a
 * name-to-bytes dictionary, and the other packs every file under a folder tree using relative
 * entry names. Both write through a ZipArchive that leaves its MemoryStream open, and they read
 * the bytes only after the archive is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Atlas.Rec.Utils.Utils
{
    public static class ZipUtils
    {
        /// <summary>
        /// Compacta os arquivos (nome → conteúdo) num zip e devolve o zip em base64.
        /// </summary>
        public static string ZipFilesToBase64(Dictionary<string, byte[]> arquivos)
        {
            using (var memoria = new MemoryStream())
            {
                // leaveOpen is true and ToArray runs after this block closes, because disposing
                // the archive writes the central directory; reading the stream earlier would give
                // an incomplete zip.
                using (var zip = new ZipArchive(memoria, ZipArchiveMode.Create, true))
                {
                    foreach (var arquivo in arquivos)
                    {
                        var entrada = zip.CreateEntry(arquivo.Key, CompressionLevel.Optimal);
                        using (var destino = entrada.Open())
                        {
                            // A null value becomes an empty entry instead of failing.
                            var conteudo = arquivo.Value ?? new byte[0];
                            destino.Write(conteudo, 0, conteudo.Length);
                        }
                    }
                }
                return Convert.ToBase64String(memoria.ToArray());
            }
        }
    }

    public static class FolderZipUtility
    {
        /// <summary>
        /// Compacta a pasta (com as subpastas) num zip e devolve o zip em base64.
        /// </summary>
        public static string ZipFolderToBase64String(string pasta)
        {
            if (!Directory.Exists(pasta))
                throw new DirectoryNotFoundException("Diretório não encontrado: " + pasta);

            using (var memoria = new MemoryStream())
            {
                using (var zip = new ZipArchive(memoria, ZipArchiveMode.Create, true))
                {
                    // The root gets exactly one trailing separator so that Substring strips it
                    // from each path. For example, root C:\dados becomes C:\dados\, and
                    // C:\dados\sub\a.txt becomes entry sub/a.txt.
                    var raiz = Path.GetFullPath(pasta).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    foreach (var arquivo in Directory.GetFiles(raiz, "*", SearchOption.AllDirectories))
                    {
                        var nome = arquivo.Substring(raiz.Length).Replace(Path.DirectorySeparatorChar, '/');
                        zip.CreateEntryFromFile(arquivo, nome, CompressionLevel.Optimal);
                    }
                }
                return Convert.ToBase64String(memoria.ToArray());
            }
        }
    }
}
