using System;
using Evdania.Business.Framework;
using Evdania.Extran.Database;

namespace Evdania.Extran.Data.DataObjects
{
    /// <summary>
    /// A parameter set of a coupled 2D simulation in the native HystemExtran data (its Name is the
    /// entity's name): the 2D model and result names, the Extran parameter set it runs with, its
    /// start and its time steps (seconds).
    /// </summary>
    [DBModel("EXTRAN2DPARAMETERSATZ")]
    public class Extran2DParametersatzDO : BusinessEntity
    {
        private string m_ModelName = string.Empty;
        private string m_ResultName = string.Empty;
        private string m_ExtranParametersatz = string.Empty;
        private string m_Kommentar = string.Empty;
        private DateTime m_SimulationAnfang;
        private double m_TimeStepMax;
        private double m_TimeStepMin;
        private bool m_Starte2DSpaeter;
        private bool m_Zeitschrittausgabe;
        private TimeSpan m_Ausgabezeitschritt;

        /// <summary>Name of the generated 2D model.</summary>
        [DBModel(255)]
        public string ModelName
        {
            get { return m_ModelName; }
            set { m_ModelName = value; NotifyPropertyChanged("ModelName"); }
        }

        /// <summary>Name of the 2D result.</summary>
        [DBModel(255)]
        public string ResultName
        {
            get { return m_ResultName; }
            set { m_ResultName = value; NotifyPropertyChanged("ResultName"); }
        }

        /// <summary>Name of the Extran parameter set the 2D model is coupled with.</summary>
        [DBModel(80)]
        public string ExtranParametersatz
        {
            get { return m_ExtranParametersatz; }
            set { m_ExtranParametersatz = value; NotifyPropertyChanged("ExtranParametersatz"); }
        }

        [DBModel(255)]
        public string Kommentar
        {
            get { return m_Kommentar; }
            set { m_Kommentar = value; NotifyPropertyChanged("Kommentar"); }
        }

        /// <summary>Start of the 2D part when it starts later than the Extran run.</summary>
        [DBModel("DateTime")]
        public DateTime SimulationAnfang
        {
            get { return m_SimulationAnfang; }
            set { m_SimulationAnfang = value; NotifyPropertyChanged("SimulationAnfang"); }
        }

        /// <summary>Largest exchange time step between sewer and surface.</summary>
        [DBModel("double")]
        public double TimeStepMax
        {
            get { return m_TimeStepMax; }
            set { m_TimeStepMax = value; NotifyPropertyChanged("TimeStepMax"); }
        }

        /// <summary>Smallest exchange time step between sewer and surface.</summary>
        [DBModel("double")]
        public double TimeStepMin
        {
            get { return m_TimeStepMin; }
            set { m_TimeStepMin = value; NotifyPropertyChanged("TimeStepMin"); }
        }

        [DBModel("bool")]
        public bool Starte2DSpaeter
        {
            get { return m_Starte2DSpaeter; }
            set { m_Starte2DSpaeter = value; NotifyPropertyChanged("Starte2DSpaeter"); }
        }

        /// <summary>Whether the 2D result keeps the water levels of every output time step.</summary>
        [DBModel("bool")]
        public bool Zeitschrittausgabe
        {
            get { return m_Zeitschrittausgabe; }
            set { m_Zeitschrittausgabe = value; NotifyPropertyChanged("Zeitschrittausgabe"); }
        }

        [DBModel("TimeSpan")]
        public TimeSpan Ausgabezeitschritt
        {
            get { return m_Ausgabezeitschritt; }
            set { m_Ausgabezeitschritt = value; NotifyPropertyChanged("Ausgabezeitschritt"); }
        }
    }
}
