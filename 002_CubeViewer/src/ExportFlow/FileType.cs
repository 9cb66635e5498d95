/*
 * Enumerates the file kinds distinguished by export code, including cube, XLSX and CSV variants.
 */
namespace CubeViewer.ExportFlow
{
    public enum FileType
    {
        CUBE,
        XLSX_Model1,
        XLSX_Model2,
        XLSX_Model3,
        CSV_Model1,
        CSV_Model2,
        CSV_Model3,
        Common,
        Common_CSV
    }
}
