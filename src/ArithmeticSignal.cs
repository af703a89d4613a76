#define TRACE

using Core.Lib.UserControls.MessageWindowServices;
using System;
using Core.Lib.Extensions;
using System.Diagnostics.CodeAnalysis;

namespace MonCtrlLib
{
    [SuppressMessage("Simplification", "IDE0060:Nicht verwendete Parameter entfernen", Justification = "<Ausstehend>")]
    internal partial class ArithmeticSignal : IArithmeticSignal
    {
        /// <summary>
        /// Messwert fÃ¼r PlausibilitÃ¤tsalarm, Obergrenze
        /// </summary>
        private double alarmHigh;
        /// <summary>
        /// Messwert fÃ¼r PlausibilitÃ¤tsalarm, Untergrenze
        /// </summary>
        private double alarmLow;

        /// <summary>
        /// Rechneroperator zwischen Messwert A und B
        /// </summary>
        private ArithmeticOprator arithmeticOper;

        private double maxValue;
        private double minValue;
        private string name;

        /// <summary>
        /// Anzahl der Nachkommastellen
        /// </summary>
        private int numberOfDecimals;

        /// <summary>
        /// Signal A
        /// </summary>
        private ISignal signalA;
        /// <summary>
        /// Signal B
        /// </summary>
        private ISignal signalB;
        private IChartPen signalPen;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ArithmeticSignal"/> Klasse.
        /// </summary>
        /// <param name="messageWindowService">Meldungsausgabe</param>
        internal ArithmeticSignal(IMessageWindowService messageWindowService)
        {
            Name = "";
            AlarmHigh = 500;
            AlarmLow = -500;
            SignalPen = new ChartPen(messageWindowService);
            SignalA = null;
            SignalB = null;
            ArithmeticOper = ArithmeticOprator.ADD;
            MaxValue = 1000;
            MinValue = -1000;
            NumberOfDecimals = 0;
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ArithmeticSignal"/> Klasse.
        /// </summary>
        /// <param name="copyFrom">zu kopierendes Signal</param>
        /// <param name="messageWindowService">Meldungsausgabe</param>
        internal ArithmeticSignal(IArithmeticSignal copyFrom, IMessageWindowService messageWindowService)
        {
            Name = copyFrom.Name;
            AlarmHigh = copyFrom.AlarmHigh;
            AlarmLow = copyFrom.AlarmLow;
            SignalPen = new ChartPen(copyFrom.SignalPen, messageWindowService);
            SignalA = copyFrom.SignalA;
            SignalB = copyFrom.SignalB;
            ArithmeticOper = copyFrom.ArithmeticOper;
            MaxValue = copyFrom.MaxValue;
            MinValue = copyFrom.MinValue;
            NumberOfDecimals = copyFrom.NumberOfDecimals;
        }

        /// <summary>
        /// Ruft die Messwert für Plausibilitätsalarm Obergrenze ab oder legt sie fest
        /// </summary>
        public double AlarmHigh { get => alarmHigh; set => alarmHigh = value; }
        /// <summary>
        /// Ruft die Messwert für Plausibilitätsalarm Untergrenze ab oder legt sie fest
        /// </summary>
        public double AlarmLow { get => alarmLow; set => alarmLow = value; }
        /// <summary>
        /// Ruft den Rechneroperator zwischen Messwert A und B ab oder legt sie fest
        /// </summary>
        public ArithmeticOprator ArithmeticOper { get => arithmeticOper; set => arithmeticOper = value; }
        /// <summary>
        /// Ruft den maximalen Wert ab oder legt ihn fest
        /// </summary>
        public double MaxValue { get => maxValue; set => maxValue = value; }
        /// <summary>
        /// Ruft den minimalen Wert ab oder legt ihn fest.
        /// </summary>
        public double MinValue { get => minValue; set => minValue = value; }
        /// <summary>
        /// Ruft den Namen ab oder legt ihn fest
        /// </summary>
        public string Name { get => name; set => name = value; }
        /// <summary>
        /// Ruft die Anzahl der Nachkommastellen ab oder legt sie fest.
        /// </summary>
        public int NumberOfDecimals { get => numberOfDecimals; set => numberOfDecimals = value; }
        /// <summary>
        /// Ruft das Signal A ab oder legt es fest.
        /// </summary>
        public ISignal SignalA { get => signalA; set => signalA = value; }
        /// <summary>
        /// Ruft das Signal B ab oder legt es fest.
        /// </summary>
        public ISignal SignalB { get => signalB; set => signalB = value; }
        /// <summary>
        /// Ruft den Verlaufsstift für das Signal ab oder legt ihn fest.
        /// </summary>
        public IChartPen SignalPen { get => signalPen; set => signalPen = value; }

        /// <summary>
        /// Wandeln Sie den String in den  Messwert um.
        /// </summary>
        /// <param name="s">String der umgewandelt werden soll.</param>
        public int GetStringAsValue(string s, out double value)
        {
            int err = 0;
            try
            {
                value = s.ConvertToDouble();
            }
            catch
            {
                value = 0;
                err = -1;    // Fehler
            }
            return err;
        }

        /// <summary>
        /// Wandeln Sie den Messwert in einen String.
        /// </summary>
        /// <param name="value">Der Messwert der im String konvertiert werden soll.</param>
        /// <returns>String</returns>
        public string GetValueAsString(double value)
        {
            string format;
            int i;

            //Format festlegen
            format = "0";

            //Nachkommastellen
            if (NumberOfDecimals > 0)
            {
                format += ".";
                for (i = 0; i < NumberOfDecimals; i++)
                {
                    format += "0";
                }
            }
            return value.ToString(format);
        }
    }
}
