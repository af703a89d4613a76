/*
 * Static accessors that let the rest of the presenter reach view controls, model flags, monitor
 * settings, zoom factors, tooltips, list views, paint surfaces and the file system through plain
 * object handles. Each method casts its first argument to one concrete interface or Windows Forms
 * type and reads or writes exactly one member, so the type a caller passes decides which member is
 * reached. No state lives here: everything is read from or written into the object handed in, so
 * the results reflect that object's state at call time. Several getters pair with setters on the
 * same model member, such as FirstTime, AskedToSearch, LanguageChanged, LastAlarmedSignal and the
 * two measuring point flags. A handle of the wrong runtime type throws InvalidCastException, and a
 * null handle throws NullReferenceException at the member access.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Core.Lib.BaseClass;
using System.Drawing.Imaging;
using System.IO.Abstractions;
using System.Linq;
using System.Resources;
using System.Xml.Linq;
using Core.Lib;
using Core.Lib.Extensions;
using Action = System.Action;

namespace MonCtrlLib
{
    /// <summary>
    /// Das Präsenter enthält die Funktionalität der Monitor Steuerelemente (Model-View-Presenter). 
    /// Das Model ist als Kern davon getrennt.
    /// </summary>
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        /// <summary>
        /// Liefere die Logger Id
        /// </summary>
        /// <returns>ushort</returns>
        internal static ushort HoleLoggerId(object c)
        {
            // c must be an IMonitorControlModel; the id comes back unchanged as a ushort, so it
            // stays in the range 0 to 65535.
            return ((IMonitorControlModel)c).LoggerId;
        }

        /// <summary>
        /// Hole den Tooltiptext
        /// </summary>
        /// <returns>string</returns>
        internal static object HoleTooltiptext(object c)
        {
            // Returns the model's ToolTip member boxed as object; the caller must cast it back
            // before use, for example before passing it as the text argument of TooltipSet, which
            // casts it to string.
            return ((IMonitorControlModel)c).ToolTip;
        }

        /// <summary>
        /// Setze maximale Zeit für den Tooltip
        /// </summary>
        internal static void TooltipMaximaleZeitSetzen(object c, int e)
        {
            ((ToolTip)c).AutoPopDelay = e;
        }

        /// <summary>
        /// Setze Initialzeit für den Tooltip
        /// </summary>
        internal static void TooltipInitialzeitSetzen(object c, int e)
        {
            ((ToolTip)c).InitialDelay = e;
        }

        /// <summary>
        /// Setze Wiederanzeigezeit für den Tooltip
        /// </summary>
        internal static void TooltipWiederholungsanzeigeSetzen(object c, int e)
        {
            ((ToolTip)c).ReshowDelay = e;
        }

        /// <summary>
        /// Soll Tooltip immer angezeigt werden
        /// </summary>
        internal static void TooltipAlwaysVisibleSetzen(object c, bool e)
        {
            ((ToolTip)c).ShowAlways = e;
        }

        /// <summary>
        /// Entferne alle Toltips
        /// </summary>
        internal static void TooltipEraseAll(object c)
        {
            ((ToolTip)c).RemoveAll();
        }

        /// <summary>
        /// den Toopltip setzen
        /// </summary>
        internal static void TooltipSet(object c, object e, object o)
        {
            ((ToolTip)c).SetToolTip((Control)e, (string)o);
        }

        /// <summary>
        /// liefere toolbox Button Datei öffnen zurück
        /// </summary>
        internal static object ToolboxButtonOpenFile(object c)
        {
            // Returns the button object itself rather than its enabled flag, so callers enable or
            // disable it on the returned instance.
            return ((IMonitorControl)c).ToolboxButtonOpenFile;
        }

        /// <summary>
        /// liefere toolbox Combobox ActiveSignal zurück
        /// </summary>
        internal static object ComboBoxActiveSignal(object c)
        {
            // The active-signal combo box comes back as object; callers cast it to read the
            // selection.
            return ((IMonitorControl)c).ComboActiveSignal;
        }

        /// <summary>
        /// liefere toolbox Button Speichern zurück
        /// </summary>
        internal static object ToolboxButtonSaveFile(object c)
        {
            // Like the open-file accessor, this hands back the save button itself, not an enabled
            // state.
            return ((IMonitorControl)c).ToolboxButtonSaveFile;
        }

        /// <summary>
        /// liefere toolbox Buton Chart zurück
        /// </summary>
        internal static object ButtonToolboxButtonChartConfiguration(object c)
        {
            // c must be the view (IMonitorControl), not the model; passing the model handle throws
            // InvalidCastException.
            return ((IMonitorControl)c).ToolboxButtonChartConfiguration;
        }

        /// <summary>
        /// liefere toolbox monitor konfiguration zurück
        /// </summary>
        internal static object ButtonToolboxButtonMonitorConfiguration(object c)
        {
            // Returns the monitor configuration button from the view.
            return ((IMonitorControl)c).ToolboxButtonMonitorConfiguration;
        }

        /// <summary>
        /// liefere Berechnungs Signale Button zurück
        /// </summary>
        internal static object ToolboxButtonArithmeticSignals(object c)
        {
            // Returns the button for arithmetic signals from the view.
            return ((IMonitorControl)c).ToolboxButtonArithmeticSignals;
        }

        /// <summary>
        /// liefere toolbox Pausieren zurück
        /// </summary>
        internal static object ToolboxButtonPaused(object c)
        {
            // Returns the main toolbox pause button; the mini toolbox has its own pause button,
            // returned by MiniToolboxButtonPaused.
            return ((IMonitorControl)c).ToolboxButtonPauseMonitor;
        }

        /// <summary>
        /// liefere toolbox Stop zurück
        /// </summary>
        internal static object ToolboxButtonStopped(object c)
        {
            // Returns the main toolbox stop button; its mini toolbox counterpart is reached
            // through MiniButtonStop.
            return ((IMonitorControl)c).ToolboxButtonStopMonitor;
        }

        /// <summary>
        /// liefere Button Show Measuring Points zurück
        /// </summary>
        internal static object ToolboxButtonShowMeasuringPoints(object c)
        {
            // Returns the button that toggles measuring points; the flag it stands for is read
            // through HoleShowMeasuringPoints.
            return ((IMonitorControl)c).ToolboxButtonShowMeasuringPoints;
        }

        /// <summary>
        /// liefere Button Show values zurück
        /// </summary>
        internal static object ToolboxButtonShowValues(object c)
        {
            // Returns the show-values button; the matching model flag is read through HoleShowMeasuringPointValues.
            return ((IMonitorControl)c).ToolboxButtonShowValues;
        }

        /// <summary>
        /// liefere Button Zoom zurück
        /// </summary>
        internal static object ToolboxButtonResetZoom(object c)
        {
            // Main toolbox reset-zoom button; MiniButtonResetZoom returns the separate mini
            // toolbox one.
            return ((IMonitorControl)c).ToolboxButtonResetZoom;
        }

        /// <summary>
        /// liefere Button Signalliste zurück
        /// </summary>
        internal static object ToolboxButtonSignalList(object c)
        {
            // Returns the signal list button from the view.
            return ((IMonitorControl)c).ToolboxButtonSignalList;
        }

        /// <summary>
        /// liefere Button Add Signal zurück
        /// </summary>
        internal static object ToolboxButtonAddSignal(object c)
        {
            // Returns the add-signal button from the view.
            return ((IMonitorControl)c).ToolboxButtonAddSignal;
        }

        /// <summary>
        /// liefere toolbox Kopiere nach Zwischenablage zurück
        /// </summary>
        internal static object ButtonCopyToClipboard(object c)
        {
            // Returns the copy-to-clipboard button from the view.
            return ((IMonitorControl)c).ToolboxButtonCopyToClipboard;
        }

        /// <summary>
        /// liefere ToolboxButtonOpenLegend zurück
        /// </summary>
        internal static object ToolboxButtonOpenLegend(object c)
        {
            // The open and close legend buttons are separate members, fetched by this method and
            // the next.
            return ((IMonitorControl)c).ToolboxButtonOpenLegend;
        }

        /// <summary>
        /// liefere ToolboxButtonCloseLegend zurück
        /// </summary>
        internal static object ToolboxButtonCloseLegend(object c)
        {
            // Returns the close-legend button, the counterpart of ToolboxButtonOpenLegend.
            return ((IMonitorControl)c).ToolboxButtonCloseLegend;

        }

        /// <summary>
        /// liefere ToolboxButtonAutoScale zurück
        /// </summary>
        internal static object ToolboxButtonAutoScale(object c)
        {
            // Returns the auto-scale button from the view.
            return ((IMonitorControl)c).ToolboxButtonAutoScale;
        }

        /// <summary>
        /// liefere ToolboxButtonSearchForwards zurück
        /// </summary>
        internal static object ToolboxButtonSearchForwards(object c)
        {
            // The search buttons come in a forward and a backward member; this one is the forward
            // button.
            return ((IMonitorControl)c).ToolboxButtonSearchForwards;
        }

        /// <summary>
        /// liefere ToolboxButtonSearchBackwards zurück
        /// </summary>
        internal static object ToolboxButtonSearchBackwards(object c)
        {
            // Returns the backward search button from the view.
            return ((IMonitorControl)c).ToolboxButtonSearchBackwards;
        }

        /// <summary>
        /// liefere ToolboxButtonChangeDrive zurück
        /// </summary>
        internal static object ToolboxButtonChangeDrive(object c)
        {
            // Returns the change-drive button from the view.
            return ((IMonitorControl)c).ToolboxButtonChangeDrive;
        }

        /// <summary>
        /// liefere ToolboxButtonZoom zurück
        /// </summary>
        internal static object ToolboxButtonZoom(object c)
        {
            // Returns the zoom button, distinct from the reset-zoom button.
            return ((IMonitorControl)c).ToolboxButtonZoom;
        }

        /// <summary>
        /// liefere toolbox Combobox Signal zurück
        /// </summary>
        internal static object ComboBoxSignal(object c)
        {
            // ComboSignal is a different member from ComboActiveSignal returned by
            // ComboBoxActiveSignal.
            return ((IMonitorControl)c).ComboSignal;
        }

        /// <summary>
        /// liefere Combobox LineStyle zurück
        /// </summary>
        internal static object ComboLineStyle(object c)
        {
            // Returns the line style combo box from the view.
            return ((IMonitorControl)c).ComboLineStyle;
        }

        /// <summary>
        /// liefere Combobox LineWidth zurück
        /// </summary>
        internal static object ComboLineWidth(object c)
        {
            // Returns the line width combo box from the view.
            return ((IMonitorControl)c).ComboLineWidth;
        }

        /// <summary>
        /// liefere Button Export zurück
        /// </summary>
        internal static object ToolboxButtonExport(object c)
        {
            // Returns the export button from the view.
            return ((IMonitorControl)c).ToolboxButtonExport;
        }

        /// <summary>
        /// liefere Button Start zurück
        /// </summary>
        internal static object ButtonToolboxButtonStartMonitor(object c)
        {
            // Start button of the main toolbox; MiniButtonStartMonitor returns the mini toolbox
            // copy.
            return ((IMonitorControl)c).ToolboxButtonStartMonitor;
        }

        /// <summary>
        /// liefere miniToolbox Button Start zurück
        /// </summary>
        internal static object MiniButtonStartMonitor(object c)
        {
            // Returns the start button of the mini toolbox.
            return ((IMonitorControl)c).MiniToolboxButtonStartMonitor;
        }

        /// <summary>
        /// liefere miniToolbox Pausieren zurück
        /// </summary>
        internal static object MiniToolboxButtonPaused(object c)
        {
            // Returns the pause button of the mini toolbox.
            return ((IMonitorControl)c).MiniToolboxButtonPauseMonitor;
        }

        /// <summary>
        /// liefere miniToolbox Button Stop zurück
        /// </summary>
        internal static object MiniButtonStop(object c)
        {
            // Returns the stop button of the mini toolbox.
            return ((IMonitorControl)c).MiniToolboxButtonStopMonitor;
        }

        /// <summary>
        /// liefere miniToolbox Button ResetZoom zurück
        /// </summary>
        internal static object MiniButtonResetZoom(object c)
        {
            // Returns the reset-zoom button of the mini toolbox.
            return ((IMonitorControl)c).MiniToolboxButtonResetZoom;
        }

        /// <summary>
        /// liefere Monitorhintergrundbürste zurück
        /// </summary>
        internal static object Holemonitor_backbrush(object c)
        {
            // Reads the background brush from the model; SetzeMonitor_backbrush writes it and
            // requires a SolidBrush, so only a SolidBrush can be stored back through that setter.
            return ((IMonitorControlModel)c).MonitorBackBrush;
        }

        /// <summary>
        /// setze Monitorhintergrundbürste 
        /// </summary>
        internal static void SetzeMonitor_backbrush(object c, object e)
        {
            ((IMonitorControlModel)c).MonitorBackBrush = (SolidBrush)e;
        }

        /// <summary>
        /// liefere PaintEventArgs Grafik zurück
        /// </summary>
        internal static object Graphics(object c)
        {
            // The Graphics object belongs to one paint event and must only be used while that
            // event is being handled, for example with FillRectangle.
            return ((PaintEventArgs)c).Graphics;
        }

        /// <summary>
        /// liefere Weite des Monitorcontrols zurück
        /// </summary>
        internal static int MonitorControlWidth(object c)
        {
            // Width and Height come from the view interface; together they give the size to fill,
            // for example a 400 by 300 view filled from 0,0 with width 400 and height 300.
            return ((IMonitorControl)c).Width;

        }

        /// <summary>
        /// liefere Höhe des Monitorcontrols zurück
        /// </summary>
        internal static int MonitorControlHeight(object c)
        {
            // Returns the view's height.
            return ((IMonitorControl)c).Height;
        }

        /// <summary>
        /// Übergebenen Rechteck mit übergebener Bürste füllen
        /// </summary>
        internal static void FillRectangle(object c,object e, int o, int s, int x, int y)
        {
            ((Graphics) c).FillRectangle((Brush) e,o,s,x,y);
        }

        /// <summary>
        /// liefere Paneltoolbox zurück
        /// </summary>
        internal static object PanelToolbox(object c)
        {
            // Returns the toolbox panel from the view.
            return ((IMonitorControl)c).PanelToolbox;
        }

        /// <summary>
        /// Setze den Fokus auf das Panel2
        /// </summary>
        internal static bool FokusSetzenPanel2(object c)
        {
            // Control.Focus returns false when the control cannot take focus, for example while it
            // is hidden or disabled, so the result tells whether focus actually moved.
            return ((Control)c).Focus();
        }

        /// <summary>
        /// liefer Monitor-Surface - Panel zurück
        /// </summary>
        internal static object PanelMonitorControls(object c)
        {
            // Returns the panel that carries the monitor surface.
            return ((IMonitorControl)c).PanelMonitorControls;
        }

        /// <summary>
        /// Sind denn alle Vorbereitungen getroffen worden?
        /// </summary>
        internal static bool ReadyToRun(object c)
        {
            // Read-only here; no setter for IsComposerReadyToRun appears among these accessors.
            return ((IMonitorControlModel)c).IsComposerReadyToRun;
        }

        /// <summary>
        /// Ist es das erste mal
        /// </summary>
        internal static bool FirstTime(object c)
        {
            // Read side of the FirstTime flag; SetFirstTime writes the same model member, so a
            // caller can test it once and then clear it.
            return ((IMonitorControlModel)c).FirstTime;
        }

        /// <summary>
        /// Setze firstTime - Variable
        /// </summary>
        internal static void SetFirstTime(object c, bool value)
        {
            ((IMonitorControlModel)c).FirstTime = value;
        }

        /// <summary>
        /// liefer Ordner
        /// </summary>
        internal static object Directories(object c, object e, object o)
        {
            // GetDirectories takes a path and a search pattern with * and ? wildcards, for example
            // "*" for all folders; the string array comes back boxed as object.
            return ((DirectoryBase)c).GetDirectories((string)e,(string)o);
        }

        /// <summary>
        /// Vergleiche zwei Strings
        /// </summary>
        internal static int StringVergleichen(object c, object e)
        {
            // Culture-sensitive comparison: negative if c sorts first, zero if equal, positive
            // otherwise; a null string sorts before any non-null one, so Compare(null, "a") is
            // negative.
            return string.Compare((string) c,(string) e);
        }

        /// <summary>
        /// liefere Files zurück
        /// </summary>
        internal static object Files(object c, object e, object o)
        {
            // Same pattern as Directories but for files, for example pattern "*.xml" returns only
            // paths ending in that extension, as a boxed string array.
            return ((DirectoryBase)c).GetFiles((string)e,(string)o);
        }

        /// <summary>
        ///  Liefere Timer Interval zurück
        /// </summary>
        internal static int TimerLeseRhythmus (object c)
        {
            // With System.Windows.Forms imported, Timer is the Forms timer and Interval is in
            // milliseconds, for example 500 means two ticks per second.
            return ((Timer)c).Interval;
        }

        /// <summary>
        /// Ist Monitor angehalten worden
        /// </summary>
        internal static bool IsMonitorFrozen(object c)
        {
            // Reads the model's FreezeMonitor flag, not a field named stopped; true means the
            // model reports the monitor frozen.
            return ((IMonitorControlModel)c).FreezeMonitor;
        }

        /// <summary>
        /// MonitorControl Aktivieren
        /// </summary>
        internal static void MonitorControlActive(object c,bool value)
        {
            ((IMonitorControl)c).Enabled = value;
        }

        /// <summary>
        /// liefer Signal Suche Vergleichsphase zurück
        /// </summary>
        internal static int SignalSuchePhase(object c)
        {
            // AskedToSearch is a plain int on the model; SetzeSucheSignalPhase writes the same
            // member, so read and write stay in step.
            return ((IMonitorControlModel)c).AskedToSearch;
        }

        /// <summary>
        /// setze SignalSuchphase
        /// </summary>
        internal static void SetzeSucheSignalPhase(object c, int value)
        {
            ((IMonitorControlModel) c).AskedToSearch = value;
        }

        /// <summary>
        /// Setze Sichtbar
        /// </summary>
        internal static void ControlSichtbar(object c, bool e)
        {
            ((Control)c).Visible = e;
        }

        /// <summary>
        /// liefere Signalpanel zurück
        /// </summary>
        internal static object Panel_Signalliste(object c)
        {
            // Returns the view's signal panel.
            return ((IMonitorControl)c).SignalPanel;
        }

        /// <summary>
        /// liefere StartstopCondition - Monitor-Konfiguration Starten 
        /// </summary>
        internal static StartStopCondition MonitorStart(object c)
        {
            // Reads StartCondition; note that SetzeMonitoringCondition writes StartCondition while
            // the similarly named SetzeMonitorCondition writes StopCondition.
            return ((IMonitorSetting)c).StartCondition;
        }

        /// <summary>
        /// liefer Höhe zurück
        /// </summary>
        internal static int Holehoehe(object c)
        {
            // Works on any Control, not only the monitor view, unlike MonitorControlHeight which
            // requires IMonitorControl.
            return ((Control)c).Height;
        }

        /// <summary>
        /// liefere Monitor-Konfiguration Starzeit
        /// </summary>
        internal static DateTime MonitorStartTime(object c)
        {
            // Start time from the settings; zeitVergleichen can then test whether a given time has
            // reached it.
            return ((IMonitorSetting)c).StartTime;
        }

        /// <summary>
        /// liefere Monitorkonfiguration Stop
        /// </summary>
        internal static StartStopCondition MonitorKonfigStop(object c)
        {
            // Stop condition from the settings, written back through SetzeMonitorCondition.
            return ((IMonitorSetting)c).StopCondition;
        }

        /// <summary>
        /// liefere MonitorKonfigMessdauerInSekunden
        /// </summary>
        internal static int MonitorKonfigMessdauerInSekunden(object c)
        {
            // Measurement duration from the settings as whole seconds in an int.
            return ((IMonitorSetting)c).MeasurementDurationInSeconds;
        }

        /// <summary>
        /// Steuerelem anzeigen
        /// </summary>
        internal static void ControlAnzeigen(object c)
        {
            ((Control)c).Show();
        }

        /// <summary>
        /// vergleiche datetimewerte
        /// </summary>
        internal static bool zeitVergleichen(DateTime c, DateTime e)
        {
            // Inclusive test: true when c is at or after e, so equal times give true; DateTime
            // comparison uses ticks only and ignores Kind, so a local and a UTC value with the
            // same ticks count as equal.
            return c >= e;
        }

       /// <summary>
       /// setze Monitoring-Condition
       /// </summary>
       internal static void SetzeMonitorStart(object c,StartStopCondition value)
        {
            ((IMonitorSetting) c).StartCondition = value;
        }

        /// <summary>
        /// liefere letzten Alarmierten Signal
        /// </summary>
        internal static int LastAlarmedSignal(object c)
        {
            // Read side of LastAlarmedSignal; SetzeLastAlarmedSignal writes the same model member.
            return ((IMonitorControlModel)c).LastAlarmedSignal;
        }

        /// <summary>
        /// Setze Monitor-Konfiguration Stopbedingung
        /// </summary>
        internal static void SetzeMonitorKonfigStop(object c, StartStopCondition value)
        {
            ((IMonitorSetting) c).StopCondition = value;
        }

        /// <summary>
        /// Liefere die Items der Signalliste zurück
        /// </summary>
        internal static object Items(object c)
        {
            // Returns the ListView's item collection, which is bound to the control, so later
            // changes to the list show through it; pass it to AnzahlEintraegeListe or
            // EnumListItemCollection.
            return ((ListView)c).Items;
        }

        /// <summary>
        /// Liefere die Anzahl der Items zurück
        /// </summary>
        internal static int AnzahlEintraegeListe(object c)
        {
            // c must be the collection from Items, not the ListView itself.
            return ((ListView.ListViewItemCollection)c).Count;
        }

        /// <summary>
        /// Setze LastAlarmedSignal
        /// </summary>
        internal static void SetzeLastAlarmedSignal(object c, int value)
        {
            ((IMonitorControlModel) c).LastAlarmedSignal = value;
        }

        /// <summary>
        /// liefere Eintrag am Index zurück
        /// </summary>
        internal static object EnumListItemCollection(object c,int e)
        {
            // Valid indexes run from 0 to Count minus 1; anything else throws
            // ArgumentOutOfRangeException, so check against AnzahlEintraegeListe first.
            return ((ListView.ListViewItemCollection) c)[e];
        }

        /// <summary>
        /// liefer SubItems zurück
        /// </summary>
        internal static object SubItemsCollection(object c)
        {
            // Returns the sub-item collection of one row, for use with SubItemsZugriff.
            return ((ListViewItem)c).SubItems;
        }

        /// <summary>
        ///  liefer SubItemsCollection zurück
        /// </summary>
        internal static object SubItemsZugriff(object c, int e)
        {
            // In a ListView, sub-item 0 is the item's own text and the columns that follow start
            // at index 1; an index outside the collection throws.
            return ((ListViewItem.ListViewSubItemCollection) c)[e];
        }

        /// <summary>
        /// liefere Listviewsubitem-Rechteck
        /// </summary>
        internal static Rectangle ListViewSubItemRechteck(object c)
        {
            // Bounds are in the ListView's client coordinates, which is what BereichLoeschen
            // passes to Invalidate, so the rectangle must be invalidated on that same ListView.
            return ((ListViewItem.ListViewSubItem) c).Bounds;
        }

        /// <summary>
        /// Lösche den Monitorlistenbereich aus und erzwinge neuzeichnung
        /// </summary>
        internal static void BereichLoeschen(object c,Rectangle e)
        {
            ((Control)c).Invalidate(e);
        }

        /// <summary>
        /// Ist Sprache geändert worden
        /// </summary>
        internal static bool SprachWechselPhase(object c)
        {
            // Read side of LanguageChanged; SetzeSprachPhase writes the same member, so a caller
            // can react once and then reset it.
            return ((IMonitorControlModel) c).LanguageChanged;
        }

        /// <summary>
        /// liefere Labelsignalactive zurück
        /// </summary>
        internal static object HoleLabel_activesignal(object c)
        {
            // Returns the active-signal label from the view.
            return ((IMonitorControl)c).LabelActiveSignal;
        }

        /// <summary>
        /// liefere Zoomfaktorlabel zurück
        /// </summary>
        internal static object HoleLableZoomfaktor(object c)
        {
            // The zoom factor label is the view's LabelScaleX member.
            return ((IMonitorControl)c).LabelScaleX;
        }

        /// <summary>
        /// liefere LableSucheAnzeige zurück
        /// </summary>
        internal static object LableSucheAnzeige(object c)
        {
            // Returns the search label from the view.
            return ((IMonitorControl)c).LabelSearch;
        }

        /// <summary>
        /// liefere CheckBoxDisablePolling zurück
        /// </summary>
        internal static object CheckBoxDisablePolling(object c)
        {
            // Returns the check box itself; callers read its Checked state on the result.
            return ((IMonitorControl)c).CheckBoxDisablePolling;
        }

        /// <summary>
        /// setze sprachwechselphase Sprachphase zurück
        /// </summary>
        internal static void SetzeSprachPhase(object c, bool value)
        {
            ((IMonitorControlModel) c).LanguageChanged = value;
        }

        /// <summary>
        /// Konvertiere zu String
        /// </summary>
        internal static object KonvertiereZuString(int c)
        {
            // Convert.ToString for an int uses the current culture and never returns null, for
            // example 42 becomes "42" and -5 becomes "-5".
            return Convert.ToString(c);
        }

        /// <summary>
        /// Hole das Client-Rechteck des Monitor-Controls
        /// </summary>
        internal static Rectangle HoleClientRechteck(object c)
        {
            // A client rectangle always starts at 0,0 and excludes borders, for example a 200 by
            // 100 client area gives 0,0,200,100.
            return ((Control)c).ClientRectangle;
        }

        /// <summary>
        /// Die Koordinaten des übergebenen Rechtecks in den 
        /// Bildschirmkoordinatenraum umrechnen
        /// </summary>
        internal static Rectangle WandleInBildschirmKoordinatenraum(object c, Rectangle e)
        {
            // Shifts the rectangle by the screen position of c's client origin, for example a
            // client origin at screen 100,200 turns 10,10,50,20 into 110,210,50,20.
            return ((Control)c).RectangleToScreen(e);
        }

        /// <summary>
        /// Hole Cursor-Label (Messung links)
        /// </summary>
        internal static object HoleCursorLabel(object c)
        {
            // First left cursor label; HoleCursorLabel2 returns the second one.
            return ((IMonitorControl)c).LabelLeftCursor;
        }


        /// <summary>
        /// Returns the overlap of two rectangles, or Rectangle.Empty when they do not overlap, for
        /// example 0,0,10,10 and 5,5,10,10 give 5,5,5,5.
        /// </summary>
        internal static Rectangle Rechtecküberschneidung(Rectangle c, Rectangle e)
        {
            // Both rectangles should be in the same coordinate space, for example both converted
            // by WandleInBildschirmKoordinatenraum, or the overlap is meaningless.
            return Rectangle.Intersect(c,e);
        }

        /// <summary>
        /// Hole Cursor-Label 2 (Messung links)
        /// </summary>
        internal static object HoleCursorLabel2(object c)
        {
            // Second left cursor label.
            return ((IMonitorControl)c).LabelLeftCursor2;
        }

        /// <summary>
        /// Hole Cursor-Label (Messung rechts)
        /// </summary>
        internal static object HoleCursorLabelR(object c)
        {
            // First right cursor label; HoleCursorLabelR2 returns the second one.
            return ((IMonitorControl)c).LabelRightCursor;
        }

        /// <summary>
        /// Hole Cursor-Label 2 (Messung rechts)
        /// </summary>
        internal static object HoleCursorLabelR2(object c)
        {
            // Second right cursor label.
            return ((IMonitorControl)c).LabelRightCursor2;
        }

        /// <summary>
        /// liefer den X-Zoomfaktor zurück
        /// </summary>
        internal static double ZoomFactorX(object c)
        {
            // Zoom factors come from the zoom dialog as doubles, one for each axis.
            return ((IDialogZoom)c).ZoomFactorX;
        }

        /// <summary>
        /// liefer den Y-Zoomfaktor
        /// </summary>
        internal static double ZoomFactorY(object c)
        {
            // Y factor from the same dialog, read independently of X.
            return ((IDialogZoom) c).ZoomFactorY;
        }

        /// <summary>
        /// runde Flieckommazahl ab
        /// </summary>
        internal static double Abrunden(double c)
        {
            // Math.Floor rounds toward negative infinity, so 2.7 gives 2 and -2.3 gives -3.
            return Math.Floor(c);
        }

        /// <summary>
        /// runde Flieckommazahl
        /// </summary>
        internal static double Runden(double c)
        {
            // Math.Round with no mode rounds halves to the even neighbour, so 2.5 gives 2 and 3.5
            // gives 4.
            return Math.Round(c);
        }

        /// <summary>
        /// liefer Panel-Sichtbar
        /// </summary>
        internal static bool PanelSichtbar(object c)
        {
            // Visible reads false when any parent is hidden, even if ControlSichtbar set this
            // control to true.
            return ((Control)c).Visible;
        }

        /// <summary>
        /// liefer Schwarz
        /// </summary>
        internal static Color Schwarz()
        {
            // Returns Color.Black.
            return Color.Black;
        }

        /// <summary>
        /// liefer Rot zurück
        /// </summary>
        internal static Color Rot()
        {
            // Returns Color.Red.
            return Color.Red;
        }

        /// <summary>
        /// liefer Blau zurück
        /// </summary>
        internal static Color Blau()
        {
            // Returns Color.Blue.
            return Color.Blue;
        }

        /// <summary>
        /// liefer Hellgrün (Lime)
        /// </summary>
        internal static Color Hellgruen()
        {
            // Returns Color.Lime.
            return Color.Lime;
        }

        /// <summary>
        /// liefer Orange zurück
        /// </summary>
        internal static Color Orange()
        {
            // Returns Color.Orange.
            return Color.Orange;
        }

        /// <summary>
        /// liefer Türkis zurück
        /// </summary>
        internal static Color Türkis()
        {
            // Türkis maps to Color.Aqua.
            return Color.Aqua;
        }

        /// <summary>
        /// liefer Gelbgrün zurück
        /// </summary>
        internal static Color Gelbgrün()
        {
            // Returns Color.YellowGreen.
            return Color.YellowGreen;
        }

        /// <summary>
        /// liefere Grau zurück
        /// </summary>
        internal static Color Grau()
        {
            // Returns Color.Gray.
            return Color.Gray;
        }

        /// <summary>
        /// vergleiche zwei Farben untereinander
        /// </summary>
        internal static bool VergleicheFarben(Color c, Color e)
        {
            // Color equality compares name and state as well as ARGB, so Color.Red does not equal
            // Color.FromArgb(255, 0, 0) even though the channels match.
            return c == e;
        }

        /// <summary>
        /// liefere ShowMeasuringPoints zurück
        /// </summary>
        internal static bool HoleShowMeasuringPoints(object c)
        {
            // HoleShowMeasuringPoints reads ShowMeasuringPoints; SetzeShowMeasuringPoints writes the same member.
            return ((IMonitorControlModel)c).ShowMeasuringPoints;
        }

        /// <summary>
        /// setze ShowMeasuringPoints
        /// </summary>
        internal static void SetzeShowMeasuringPoints(object c, bool value)
        {
            ((IMonitorControlModel) c).ShowMeasuringPoints = value;
        }


        /// <summary>
        /// liefere ShowMeasuringPointValues zurück
        /// </summary>
        internal static bool HoleShowMeasuringPointValues(object c)
        {
            // HoleShowMeasuringPointValues reads ShowMeasuringPointValues, a separate flag from HoleShowMeasuringPoints's;
            // SetzeShowMeasuringPointValues writes it.
            return ((IMonitorControlModel) c).ShowMeasuringPointValues;
        }

        /// <summary>
        /// setze ShowMeasuringPointValues 
        /// </summary>
        internal static void SetzeShowMeasuringPointValues(object c, bool value)
        {
            ((IMonitorControlModel) c).ShowMeasuringPointValues = value;
        }

        /// <summary>
        /// setze die Zeitmessung zurück
        /// </summary>
        internal static void ResetStopWatch(object c)
        {
            ((PerformanceMeasure) c).Reset();
        }

        /// <summary>
        /// liefere die verstrichene Zeit zurück
        /// </summary>
        internal static double GetElapsedTime(object c)
        {
            // Returns whatever the PerformanceMeasure reports; ResetStopWatch on the same object
            // restarts what it measures.
            return ((PerformanceMeasure)c).GetElapsedTime();
        }

        /// <summary>
        /// liefere ParameterDto des Signals zurück
        /// </summary>
        internal static object ParameterDto(object c)
        {
            // Gets the parameter object of a signal, for use with QuellName.
            return ((ISignal)c).ParameterDto;
        }

        /// <summary>
        /// liefere den Quellnamen zurück
        /// </summary>
        internal static object QuellName(object c)
        {
            // Takes the object returned by ParameterDto; it must be a ParameterDTO, and a null one
            // throws NullReferenceException here.
            return ((ParameterDTO) c).SourceName;
        }
    }
}
