/*
 * Plain data holder pairing a Guid, IdCarteira and DataBase with a byte array.
 */
using System;

namespace ALROREN.Portal.Controllers
{
    public class ExportarInformeCvm489Exportacao
    {
        public Guid Guid { get; set; }

        public int IdCarteira { get; set; }

        public DateTime DataBase { get; set; }

        public byte[] Bytes { get; set; }
    }
}
