/*
 * Static pass-through helpers take each argument as object, cast it to the expected type and make
 * one call or property access on it. They cover binary reading and writing of recording files, the
 * file-system path wrapper, free disk space, string tests, signal and chart-pen properties, a
 * scroll bar position and many fields of the monitor model. None of them keep state: a file name,
 * error code or caught exception that a caller stores lives on the model object passed in, and the
 * matching getter reads it back. Every argument is cast directly, so a wrong type throws
 * InvalidCastException and a null target throws NullReferenceException.
 */
namespace MonCtrlLib
{
    using System.Collections.Generic;
    using System;
    using System.IO;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO.Abstractions;
    using System.Windows.Forms;

    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        /// <summary>
        /// Reads eight bytes at the reader's current position as a little-endian IEEE double; at
        /// end of stream BinaryReader throws EndOfStreamException, so callers must know how many
        /// values remain.
        /// </summary>
        internal static double ReadDouble(object reader)
        {
            return ((BinaryReader)reader).ReadDouble();
        }

        /// <summary>
        /// Closing the BinaryReader also closes its underlying stream, so no further reads may
        /// follow on that reader or that stream.
        /// </summary>
        internal static void CloseReader(object reader)
        {
            ((BinaryReader)reader).Close();
        }

        internal static void SetSampleInterval(object setting, int value)
        {
            ((IMonitorSetting)setting).SampleInterval = value;
        }

        /// <summary>
        /// A null exception is accepted and clears the stored value, because casting null to
        /// Exception succeeds; a non-Exception object throws InvalidCastException before the model
        /// is touched.
        /// </summary>
        internal static void SetTimeLevelConvertingException(object model, object exception)
        {
            ((IMonitorControlModel)model).TimeLevelConvertingException = (Exception)exception;
        }

        internal static void SetLevelToConvertInto(object model, int value)
        {
            ((IMonitorControlModel)model).LevelToConvertInto = value;
        }

        /// <summary>
        /// Only reads the flag; the dialog decides when it becomes true.
        /// </summary>
        internal static bool IsAborted(object dialog)
        {
            return ((IDialogWait)dialog).Aborted;
        }

        /// <summary>
        /// Returned as object, so callers can test it against null without knowing its type.
        /// </summary>
        internal static object GetTimeLevelConvertingException(object model)
        {
            return ((IMonitorControlModel)model).TimeLevelConvertingException;
        }

        internal static int GetCounterOfEnlargedData(object model)
        {
            return ((IMonitorControlModel)model).CounterOfEnlargedData;
        }

        /// <summary>
        /// Same rule as the other exception setters: null clears the value, and a non-Exception
        /// argument throws before assignment.
        /// </summary>
        internal static void SetDataEnlargingException(object model, object exception)
        {
            ((IMonitorControlModel)model).DataEnlargingException = (Exception)exception;
        }

        internal static void SetCounterOfEnlargedData(object model, int value)
        {
            ((IMonitorControlModel)model).CounterOfEnlargedData = value;
        }

        internal static object GetDataEnlargingException(object model)
        {
            return ((IMonitorControlModel)model).DataEnlargingException;
        }

        /// <summary>
        /// Returns GreatestCommonDivisor's result for the two arguments unchanged.
        /// </summary>
        internal static int GetGreatestCommonDivisor(int first, int second)
        {
            return GreatestCommonDivisor(first, second);
        }

        /// <summary>
        /// GetTempFileName and GetDirectoryName accept the returned object, since both cast their
        /// path argument to PathBase.
        /// </summary>
        internal static object GetPath(object fileSystem)
        {
            return ((IFileSystem)fileSystem).Path;
        }

        internal static object GetTempFileName(object path)
        {
            // Delegates to the path wrapper, so the file system behind the IFileSystem decides
            // what happens; with the real file system this creates an empty file and returns its
            // full path.
            return ((PathBase)path).GetTempFileName();
        }

        internal static void SetFileAddingError(object model, int value)
        {
            ((IMonitorControlModel)model).FileAddingError = value;
        }

        internal static object GetNameOfFileToAdd(object model)
        {
            return ((IMonitorControlModel)model).NameOfFileToAdd;
        }

        /// <summary>
        /// Reads a 7-bit encoded byte length followed by that many bytes, the format
        /// BinaryWriter.Write(string) produces, so text from WriteString round-trips through this
        /// method.
        /// </summary>
        internal static object ReadString(object reader)
        {
            return ((BinaryReader)reader).ReadString();
        }

        /// <summary>
        /// Trim removes leading and trailing white space, so "  A1 " becomes "A1"; null text throws
        /// NullReferenceException.
        /// </summary>
        internal static object TrimString(object text)
        {
            return ((string)text).Trim();
        }

        internal static bool StringEquals(object first, object second)
        {
            // The string == operator compares ordinally by value, so two nulls are equal and null
            // never equals any real string; an argument that is not a string throws
            // InvalidCastException.
            return (string)first == (string)second;
        }

        /// <summary>
        /// Four bytes, little-endian, matching WriteInt32.
        /// </summary>
        internal static int ReadInt32(object reader)
        {
            return ((BinaryReader)reader).ReadInt32();
        }

        internal static long ReadInt64(object reader)
        {
            return ((BinaryReader)reader).ReadInt64();
        }

        /// <summary>
        /// Reverses DateTime.ToBinary and keeps the Kind stored in the top bits; a value outside
        /// the valid tick range throws ArgumentException.
        /// </summary>
        internal static DateTime DateFromBinary(long value)
        {
            return DateTime.FromBinary(value);
        }

        /// <summary>
        /// Convert.ToInt32 returns 0 for null, throws FormatException for text such as "12a" and
        /// OverflowException beyond the Int32 range; surrounding spaces are allowed, so " 42 "
        /// gives 42.
        /// </summary>
        internal static int ToInt32(object text)
        {
            return Convert.ToInt32((string)text);
        }

        internal static Color ColorFromArgb(int argb)
        {
            // The argb value packs alpha into the high byte, so -16777216 (0xFF000000) yields
            // opaque black while 0 yields fully transparent black.
            return Color.FromArgb(argb);
        }

        /// <summary>
        /// The signal setters here cast to the concrete Signal class, while the getters further
        /// down cast to ISignal; an ISignal implementation that is not a Signal can be read but not
        /// written through these helpers.
        /// </summary>
        internal static void SetSignalGroup(object signal, int value)
        {
            ((Signal)signal).Group = value;
        }

        internal static void SetSignalIndex(object signal, int value)
        {
            ((Signal)signal).Index = value;
        }

        internal static void SetSignalFaceName(object signal, object value)
        {
            ((Signal)signal).FaceName = (string)value;
        }

        internal static void SetSignalDisplayFormat(object signal, DisplayFormat value)
        {
            ((Signal)signal).DisplayFormat = value;
        }

        /// <summary>
        /// The IChartPen helpers below accept this result, since each casts its argument to
        /// IChartPen.
        /// </summary>
        internal static object GetSignalPen(object signal)
        {
            return ((Signal)signal).SignalPen;
        }

        internal static void SetPenColor(object pen, Color value)
        {
            ((IChartPen)pen).Color = value;
        }

        internal static void SetPenDashStyle(object pen, DashStyle value)
        {
            ((IChartPen)pen).DashStyle = value;
        }

        internal static void SetPenWidth(object pen, float value)
        {
            ((IChartPen)pen).Width = value;
        }

        internal static void SetSignalMinValue(object signal, double value)
        {
            ((Signal)signal).MinValue = value;
        }

        internal static void SetSignalMaxValue(object signal, double value)
        {
            ((Signal)signal).MaxValue = value;
        }

        internal static void SetSignalAlarmLimitLow(object signal, double value)
        {
            ((Signal)signal).AlarmLimitLow = value;
        }

        internal static void SetSignalAlarmLimitHigh(object signal, double value)
        {
            ((Signal)signal).AlarmLimitHigh = value;
        }

        internal static void SetSignalUnit(object signal, object value)
        {
            ((Signal)signal).Unit = (string)value;
        }

        /// <summary>
        /// Like the Signal setters, these write through the concrete ArithmeticSignal class,
        /// whereas the matching getters read through IArithmeticSignal.
        /// </summary>
        internal static void SetArithmeticName(object signal, object value)
        {
            ((ArithmeticSignal)signal).Name = (string)value;
        }

        /// <summary>
        /// The operand must be an ISignal or null; null passes the cast and is stored as given.
        /// </summary>
        internal static void SetArithmeticSignalA(object signal, object value)
        {
            ((ArithmeticSignal)signal).SignalA = (ISignal)value;
        }

        internal static void SetArithmeticSignalB(object signal, object value)
        {
            ((ArithmeticSignal)signal).SignalB = (ISignal)value;
        }

        internal static void SetArithmeticOperator(object signal, ArithmeticOprator value)
        {
            ((ArithmeticSignal)signal).ArithmeticOper = value;
        }

        internal static object GetArithmeticSignalPen(object signal)
        {
            return ((ArithmeticSignal)signal).SignalPen;
        }

        internal static void SetArithmeticMinValue(object signal, double value)
        {
            ((ArithmeticSignal)signal).MinValue = value;
        }

        internal static void SetArithmeticMaxValue(object signal, double value)
        {
            ((ArithmeticSignal)signal).MaxValue = value;
        }

        internal static void SetArithmeticAlarmLow(object signal, double value)
        {
            ((ArithmeticSignal)signal).AlarmLow = value;
        }

        internal static void SetArithmeticAlarmHigh(object signal, double value)
        {
            ((ArithmeticSignal)signal).AlarmHigh = value;
        }

        internal static object GetExceptionData(object exception)
        {
            // Exception.Data is the dictionary that AddToDictionary and GetDictionaryItem operate
            // on, so extra values can travel with a caught exception.
            return ((Exception)exception).Data;
        }

        /// <summary>
        /// Adding a key already present throws ArgumentException, so the same key cannot be added
        /// twice to one exception's Data.
        /// </summary>
        internal static void AddToDictionary(object dictionary, object key, object value)
        {
            ((System.Collections.IDictionary)dictionary).Add(key, value);
        }

        internal static void SetAddException(object model, object exception)
        {
            ((IMonitorControlModel)model).AddException = (Exception)exception;
        }

        internal static void SetNameOfFileToAdd(object model, object value)
        {
            ((IMonitorControlModel)model).NameOfFileToAdd = (string)value;
        }

        internal static object GetAddException(object model)
        {
            return ((IMonitorControlModel)model).AddException;
        }

        internal static object GetDictionaryItem(object dictionary, object key)
        {
            // The non-generic IDictionary indexer returns null for a missing key instead of
            // throwing, so callers see null when nothing was stored under that key.
            return ((System.Collections.IDictionary)dictionary)[key];
        }

        /// <summary>
        /// The cast needs exactly List&lt;ISignal&gt;; a List&lt;Signal&gt; or any other collection
        /// throws InvalidCastException even though its items are signals.
        /// </summary>
        internal static void ClearSignalList(object signals)
        {
            ((List<ISignal>)signals).Clear();
        }

        internal static int GetFileAddingError(object model)
        {
            return ((IMonitorControlModel)model).FileAddingError;
        }

        internal static object GetHScrollBar(object control)
        {
            // Returned untyped; GetScrollBarValue casts it to the Windows Forms ScrollBar base
            // class, which an HScrollBar satisfies.
            return ((IMonitorControl)control).HScrollBar;
        }

        internal static int GetScrollBarValue(object scrollBar)
        {
            // Value stays between the scroll bar's Minimum and Maximum.
            return ((ScrollBar)scrollBar).Value;
        }

        internal static int GetNumberOfMeasurements(object model)
        {
            return ((IMonitorControlModel)model).NumberOfMeasurements;
        }

        internal static int GetDisplayBufferFillIndex(object model)
        {
            return ((IMonitorControlModel)model).DisplayBufferFillIndex;
        }

        internal static object GetArithmeticSignalA(object signal)
        {
            return ((IArithmeticSignal)signal).SignalA;
        }

        internal static object GetArithmeticSignalB(object signal)
        {
            return ((IArithmeticSignal)signal).SignalB;
        }

        internal static ArithmeticOprator GetArithmeticOperator(object signal)
        {
            return ((IArithmeticSignal)signal).ArithmeticOper;
        }

        /// <summary>
        /// Returned as uint, so the top bit is an ordinary bit rather than a sign.
        /// </summary>
        internal static uint GetSignalMask(object signal)
        {
            return ((ISignal)signal).Mask;
        }

        internal static MonitorMode GetMonitorMode(object model)
        {
            return ((IMonitorControlModel)model).MonitorMode;
        }

        internal static int GetDisplayBufferDataCounter(object model)
        {
            return ((IMonitorControlModel)model).DisplayBufferDataCounter;
        }

        internal static bool StartsWith(object text, object prefix)
        {
            // On .NET Framework this StartsWith overload compares using the current culture, not
            // ordinally; a null prefix throws ArgumentNullException.
            return ((string)text).StartsWith((string)prefix);
        }

        internal static int GetLength(object text)
        {
            return ((string)text).Length;
        }

        /// <summary>
        /// Returns -1 when the character does not occur; for example, searching "a.b" for '.' gives
        /// 1, and searching "ab" gives -1.
        /// </summary>
        internal static int LastIndexOfChar(object text, char value)
        {
            return ((string)text).LastIndexOf(value);
        }

        internal static char GetCharAt(object text, int index)
        {
            // The index must lie from 0 to Length - 1, otherwise the string indexer throws
            // IndexOutOfRangeException, so a -1 from LastIndexOfChar has to be checked first.
            return ((string)text)[index];
        }

        internal static object GetNameOfFileToSave(object model)
        {
            return ((IMonitorControlModel)model).NameOfFileToSave;
        }

        internal static ComposerVersion GetMonVersion(object model)
        {
            return ((IMonitorControlModel)model).MonVersion;
        }

        /// <summary>
        /// Writes the length-prefixed form that ReadString reads back; a null value throws
        /// ArgumentNullException.
        /// </summary>
        internal static void WriteString(object writer, object value)
        {
            ((BinaryWriter)writer).Write((string)value);
        }

        internal static int GetAlignmentCount(object model)
        {
            return ((IMonitorControlModel)model).AlignmentCount;
        }

        /// <summary>
        /// Four bytes, little-endian, matching ReadInt32.
        /// </summary>
        internal static void WriteInt32(object writer, int value)
        {
            ((BinaryWriter)writer).Write(value);
        }

        internal static DateTime GetStartTime(object model)
        {
            return ((IMonitorControlModel)model).StartTime;
        }

        /// <summary>
        /// Eight bytes, matching ReadInt64, so a DateTime written as its ToBinary value is restored
        /// by DateFromBinary.
        /// </summary>
        internal static void WriteInt64(object writer, long value)
        {
            ((BinaryWriter)writer).Write(value);
        }

        internal static object GetSignalName(object signal)
        {
            return ((ISignal)signal).Name;
        }

        internal static int GetSignalGroup(object signal)
        {
            return ((ISignal)signal).Group;
        }

        internal static int GetSignalIndex(object signal)
        {
            return ((ISignal)signal).Index;
        }

        internal static object GetSignalFaceName(object signal)
        {
            return ((ISignal)signal).FaceName;
        }

        internal static DisplayFormat GetSignalDisplayFormat(object signal)
        {
            return ((ISignal)signal).DisplayFormat;
        }

        /// <summary>
        /// Unlike GetSignalPen, this reads through ISignal, so any signal implementation is
        /// accepted.
        /// </summary>
        internal static object GetInterfaceSignalPen(object signal)
        {
            return ((ISignal)signal).SignalPen;
        }

        internal static Color GetPenColor(object pen)
        {
            return ((IChartPen)pen).Color;
        }

        internal static DashStyle GetPenDashStyle(object pen)
        {
            return ((IChartPen)pen).DashStyle;
        }

        internal static float GetPenWidth(object pen)
        {
            return ((IChartPen)pen).Width;
        }

        internal static double GetSignalMinValue(object signal)
        {
            return ((ISignal)signal).MinValue;
        }

        internal static double GetSignalMaxValue(object signal)
        {
            return ((ISignal)signal).MaxValue;
        }

        internal static object GetSignalUnit(object signal)
        {
            return ((ISignal)signal).Unit;
        }

        /// <summary>
        /// The cast needs exactly List&lt;string&gt;, the same restriction as ClearSignalList.
        /// </summary>
        internal static int GetStringListCount(object list)
        {
            return ((List<string>)list).Count;
        }

        internal static object GetArithmeticName(object signal)
        {
            return ((IArithmeticSignal)signal).Name;
        }

        /// <summary>
        /// Reads the pen through IArithmeticSignal, while GetArithmeticSignalPen casts to the
        /// concrete ArithmeticSignal.
        /// </summary>
        internal static object GetArithmeticInterfacePen(object signal)
        {
            return ((IArithmeticSignal)signal).SignalPen;
        }

        internal static double GetArithmeticMinValue(object signal)
        {
            return ((IArithmeticSignal)signal).MinValue;
        }

        internal static double GetArithmeticMaxValue(object signal)
        {
            return ((IArithmeticSignal)signal).MaxValue;
        }

        internal static double GetArithmeticAlarmLow(object signal)
        {
            return ((IArithmeticSignal)signal).AlarmLow;
        }

        internal static double GetArithmeticAlarmHigh(object signal)
        {
            return ((IArithmeticSignal)signal).AlarmHigh;
        }

        internal static int GetFirstSignalToAlign(object model)
        {
            return ((IMonitorControlModel)model).FirstSignalToAlign;
        }

        internal static int GetLastSignalToAlign(object model)
        {
            return ((IMonitorControlModel)model).LastSignalToAlign;
        }

        internal static double GetTriggerTimeInSeconds(object model)
        {
            return ((IMonitorControlModel)model).TriggerTimeInSeconds;
        }

        /// <summary>
        /// Pushes buffered bytes to the underlying stream without closing it, so the writer stays
        /// usable for further writes.
        /// </summary>
        internal static void FlushWriter(object writer)
        {
            ((BinaryWriter)writer).Flush();
        }

        internal static void SetFileSavingException(object model, object exception)
        {
            ((IMonitorControlModel)model).FileSavingException = (Exception)exception;
        }

        /// <summary>
        /// Delegates to the path wrapper; with the real file system a null name or a root path
        /// gives null, and "dir\file.ext" gives "dir".
        /// </summary>
        internal static object GetDirectoryName(object path, object fileName)
        {
            return ((PathBase)path).GetDirectoryName((string)fileName);
        }

        internal static long GetFreeDiskSpaceMB(object path)
        {
            // The path must be a string, and MonitorSetting.GetFreeDiskSpaceMB's result is
            // returned unchanged.
            return MonitorSetting.GetFreeDiskSpaceMB((string)path);
        }

        internal static void SetFirstSignalToAlign(object model, int value)
        {
            ((IMonitorControlModel)model).FirstSignalToAlign = value;
        }

        internal static void SetLastSignalToAlign(object model, int value)
        {
            ((IMonitorControlModel)model).LastSignalToAlign = value;
        }

        internal static void SetAlignmentCount(object model, int value)
        {
            ((IMonitorControlModel)model).AlignmentCount = value;
        }

        internal static void SetMonVersion(object model, ComposerVersion value)
        {
            ((IMonitorControlModel)model).MonVersion = value;
        }

        internal static void SetNameOfFileToSave(object model, object value)
        {
            ((IMonitorControlModel)model).NameOfFileToSave = (string)value;
        }

        internal static object GetFileSavingException(object model)
        {
            return ((IMonitorControlModel)model).FileSavingException;
        }

        internal static void SetFileReadingError(object model, int value)
        {
            ((IMonitorControlModel)model).FileReadingError = value;
        }

        internal static object GetNameOfFileToRead(object model)
        {
            return ((IMonitorControlModel)model).NameOfFileToRead;
        }

        internal static void SetStartTime(object model, DateTime value)
        {
            ((IMonitorControlModel)model).StartTime = value;
        }

        internal static void SetTriggerTimeInSeconds(object model, double value)
        {
            ((IMonitorControlModel)model).TriggerTimeInSeconds = value;
        }

        internal static void SetReadingException(object model, object exception)
        {
            ((IMonitorControlModel)model).ReadingException = (Exception)exception;
        }

        internal static void SetActiveSignal(object model, int value)
        {
            ((IMonitorControlModel)model).ActiveSignal = value;
        }

        /// <summary>
        /// Writes MonVersion_, a model property separate from the MonVersion that SetMonVersion
        /// writes; nothing here links the two.
        /// </summary>
        internal static void SetSecondaryMonVersion(object model, ComposerVersion value)
        {
            ((IMonitorControlModel)model).MonVersion_ = value;
        }

        /// <summary>
        /// Null passes the string cast and is stored as given; a non-string argument throws
        /// InvalidCastException.
        /// </summary>
        internal static void SetNameOfFileToRead(object model, object value)
        {
            ((IMonitorControlModel)model).NameOfFileToRead = (string)value;
        }

        /// <summary>
        /// The error code is a plain int, and nothing here gives meaning to particular values.
        /// </summary>
        internal static int GetFileReadingError(object model)
        {
            return ((IMonitorControlModel)model).FileReadingError;
        }

        internal static object GetReadingException(object model)
        {
            return ((IMonitorControlModel)model).ReadingException;
        }
    }
}
