using System.IO;
using System.Linq;
using PdfSharp.Fonts;

namespace EvraTix.Helpers
{
    /// <summary>
    /// Fora do Windows o PDFsharp não tem fontes: toda família vira DejaVu Sans (normal ou negrito)
    /// lida das fontes do sistema. Registrado uma vez, na partida do portal e antes de cada PDF.
    /// </summary>
    public sealed class FontesDoSistema : IFontResolver
    {
        private static readonly object Trava = new object();

        public static void Registrar()
        {
            lock (Trava)
            {
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new FontesDoSistema();
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic) =>
            new FontResolverInfo(isBold ? "DejaVuSans-Bold" : "DejaVuSans");

        public byte[] GetFont(string faceName)
        {
            foreach (var pasta in new[] { "/usr/share/fonts", "/usr/local/share/fonts" })
            {
                if (!Directory.Exists(pasta)) continue;
                var arquivo = Directory.GetFiles(pasta, faceName + ".ttf", SearchOption.AllDirectories).FirstOrDefault();
                if (arquivo != null) return File.ReadAllBytes(arquivo);
            }
            throw new FileNotFoundException($"Fonte {faceName}.ttf não encontrada em /usr/share/fonts.");
        }
    }
}
