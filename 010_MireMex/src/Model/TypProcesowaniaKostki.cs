using System;

namespace MireMex.Model
{
    /// <summary>
    /// Enum opisujący dostępne sposoby procesowania kostki
    /// </summary>
    [Serializable()]
    public enum TypProcesowaniaKostki
    {
        /// <summary>
        /// Dane i agregacje są przechowywane w strukturach wielowymiarowych.
        /// Warto wziąć pod uwagę ze w przypadku MOLAP może to skutkować brakiem możliwości dalszej dystrybucji danych z kostki.
        /// </summary>
        MOLAP = 1

        /// <summary>
        /// Powoduje zapis danych i agregacji w server relacyjnym i wymusza stale odpytywanie bazy już w momencie generowania raportu.
        /// </summary>
        , ROLAP=2

        /// <summary>
        /// Umożliwia ściągnięcie kostki lokalnie i utworzenie wszystkich agregacji jak w MOLAP.
        /// Po zamknięciu usług Analysis Services takiej lokalnej kostki jej struktura jest stabelizowana i generowane raporty przyspieszają.
        /// </summary>
        , DOLAP = 4
        , HOLAP = 3
        

    }
}
