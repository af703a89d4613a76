using Core.Lib.UserControls.MessageWindowServices;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;

namespace MonCtrlLib {
    
    /// <summary>Monitor control presenter.</summary>
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable {
        private const double FreezingValue = 9.87654321e+09;   // フリーズ値

        /// <summary>テンポラリファイルを削除する。</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteTemporaryFiles() {
            string[] directoryPaths;     // ディレクトリ名配列
            int i;                       // カウンタ
            string directoryPath;        // ディレクトリ名

            if (!c43wBlxPJP.Directory.Exists(GetTemporaryRootDirectory())) {
                return;
            }
            directoryPaths = c43wBlxPJP.Directory.GetDirectories(GetTemporaryRootDirectory());

            for (i = 0; i < directoryPaths.Length; i++) {
                directoryPath = directoryPaths[i];
                if (!c43wBlxPJP.Directory.Exists(directoryPath)) {
                    continue;
                }
                if (!IsTemporaryDirectory(directoryPath)) {
                    continue;
                }
                if (M5kwR2JPqD.RemoveDirectoryInUse || directoryPath == M5kwR2JPqD.TemporaryDirectory) {
                    c43wBlxPJP.Directory.Delete(directoryPath, true);
                }
            }
        }

        /// <summary>テンポラリファイルを削除するスレッドメソッド</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void TemporaryFileDeletingThread() {
            try {
                DeleteTemporaryFiles();
            } catch (ThreadAbortException) {
                GdSwGeEhmU.Info(nameof(TemporaryFileDeletingThread) + " executed: The thread was terminated by a stop ordered from another thread.");
            } catch (Exception exception) {
                GdSwGeEhmU.Error(nameof(TemporaryFileDeletingThread) + " Fatal exception executed: " + GetTemporaryRootDirectory()
                    + Environment.NewLine + "Description: " + exception.Message);
            }
        }

        /// <summary>保存データをテンポラリファイルへ書き出すスレッドメソッド</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void Logging() {
            string filePath;   // ファイル名

            while (!M5kwR2JPqD.LoggingStopRequested) {
                // 保存要求を待つ
                M5kwR2JPqD.DataSavingEvent.WaitOne();
                if (hG8wK8s3FD || M5kwR2JPqD.LoggingStopRequested) {
                    return;
                }

                // 信号ごとにテンポラリファイルへ書き出す
                for (int signalKind = 0; signalKind < M5kwR2JPqD.SaveItemList.Count; signalKind++) {
                    filePath = GetTemporaryFilePath(M5kwR2JPqD.TemporaryDirectory, M5kwR2JPqD.FileSerialNumber, signalKind);
                    if (hG8wK8s3FD || M5kwR2JPqD.LoggingStopRequested) {
                        break;
                    }
                    try {
                        if (c43wBlxPJP.File.Exists(filePath)) {
                            c43wBlxPJP.File.Delete(filePath);
                        }
                    } catch (Exception exception) {
                        GdSwGeEhmU.Error("Write data error. File: "
                                + filePath
                                + Environment.NewLine
                                + "Description: "
                                + exception.Message);
                    }
                    lock (M5kwR2JPqD.DatabufferLock) {
                        using (var fileStream = new FileStream(filePath, FileMode.Create)) {
                            using (var sw = new BinaryWriter(fileStream)) {
                                for (var i = 0; i < M5kwR2JPqD.SaveItemList[signalKind].Count; i++) {
                                    sw.Write(M5kwR2JPqD.SaveItemList[signalKind][i]);
                                }
                            }
                        }

                        // 保存データベースをクリアする
                        M5kwR2JPqD.SaveItemList[signalKind].Clear();
                    }
                }
                M5kwR2JPqD.FileSerialNumber += 1;
            }
        }

        /// <summary>作成済みのテンポラリファイルを削除する処理メソッド</summary>
        /// <param name="showWaitDialog">true = 待機ダイアログを表示してスレッドで削除する / false = その場で削除する</param>
        /// <param name="isOperationFromUI">true = UIから操作 / false = UIから操作ではない</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tryLogging(bool showWaitDialog, bool isOperationFromUI) {
            IDialogWait dialogWait;
            M5kwR2JPqD.RemoveDirectoryInUse = isOperationFromUI;
            switch (showWaitDialog) {
                case true:
                    dialogWait = CreateWaitDialog(wj1wIKuZ2c);

                    // TemporaryFileDeletingThreadを立ち上げて、すでに作成してあるテンポラリファイルを削除する。
                    try {
                        dialogWait.AbortPossible = false;
                        dialogWait.InfoMessage = "Logging Start.";
                        dialogWait.ShowModeless(TemporaryFileDeletingThread);
                    } finally {
                        dialogWait?.Dispose();
                    }
                    break;
                case false:
                    try {
                        DeleteTemporaryFiles();
                    } catch (Exception exception) {
                        GdSwGeEhmU.Error(nameof(TemporaryFileDeletingThread) + " Fatal exception executed: " + GetTemporaryRootDirectory()
                            + Environment.NewLine + "Description: " + exception.Message);
                    }
                    break;
            }
        }

        /// <summary>入力信号をデータバッファに格納し、一定数たまったら保存データへ移すメソッド</summary>
        /// <param name="inputSignals">入力信号</param>
        /// <param name="signalNumber">信号数</param>
        /// <param name="saveDirectly">true = その場でファイルに書き出す / false = 保存スレッドに書き出しを要求する</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void savePeriodicalyMonitoredData(double[] inputSignals, int signalNumber, bool saveDirectly) {
            lock (M5kwR2JPqD.DatabufferLock) {
                try {
                    bool abnormalDetected = false; // true = 基準信号のフリーズ、もしくは上下限超えを検出した

                    // 入力信号をデータバッファに格納し、上下限を超えた信号を調べる
                    for (var signalKind = 0; signalKind < signalNumber && signalKind < M5kwR2JPqD.Signals.Count; signalKind++) {
                        M5kwR2JPqD.DataBuffer[signalKind][M5kwR2JPqD.BufferPointer] = inputSignals[signalKind];

                        if (inputSignals[signalKind] == FreezingValue && signalKind == M5kwR2JPqD.AlarmedSignal) {
                            abnormalDetected = true;
                        }
                        if (inputSignals[signalKind] == FreezingValue || abnormalDetected) continue;

                        if (inputSignals[signalKind] < M5kwR2JPqD.Signals[signalKind].AlarmLimitLow || inputSignals[signalKind] > M5kwR2JPqD.Signals[signalKind].AlarmLimitHigh) {
                            // 上下限を超えているなら
                            M5kwR2JPqD.AlarmedSignal = signalKind;
                            abnormalDetected = true;
                        }
                    }
                    if (!abnormalDetected) {
                        M5kwR2JPqD.AlarmedSignal = -1;
                    }

                    // データベースポインタに1を加算する
                    M5kwR2JPqD.BufferPointer++;
                    if (M5kwR2JPqD.BufferPointer < DataBufferLength) {
                        return;
                    }
                    M5kwR2JPqD.BufferPointer = 0;

                    // 空き容量が足りなければ停止する
                    if (!(M5kwR2JPqD.MonitorSettings.GetFreeDiskSpaceForTemporaryFilesMB() > M5kwR2JPqD.MonitorSettings.MinimumFreeDiskSpace + M5kwR2JPqD.Signals.Count * GetTemporaryFileSizeMB())) {
                        M5kwR2JPqD.FreeDiskSpaceAlarm = true;
                        M5kwR2JPqD.MonitorState = MonitorState.stopped;
                        return;
                    }

                    // データバッファの内容を保存データへ移し、バッファをフリーズ値で埋める
                    for (int signalKind = 0; signalKind < M5kwR2JPqD.Signals.Count; signalKind++) {
                        for (int i = 0; i < DataBufferLength; i++) {
                            if (signalKind < M5kwR2JPqD.SaveItemList.Count) {
                                M5kwR2JPqD.SaveItemList[signalKind].Add(M5kwR2JPqD.DataBuffer[signalKind][i]);
                            }
                            M5kwR2JPqD.DataBuffer[signalKind][i] = FreezingValue;
                        }
                    }

                    if (saveDirectly) {
                        createTemporaryFile();
                    } else {
                        M5kwR2JPqD.DataSavingEvent.Set();
                    }
                } catch (Exception exception) {
                    // 何らかの例外が発生したら、ログファイルに出力する
                    GdSwGeEhmU.Error(nameof(savePeriodicalyMonitoredData)
                        + Environment.NewLine
                        + "Description: " + exception.Message);

                    // ユーザーに通知する
                    wj1wIKuZ2c.ShowDialog(
                        DialogType.Message,
                        new DialogConfiguration(
                            nameof(savePeriodicalyMonitoredData) + " - Unforeseen Data processing"
                                + Environment.NewLine + "Description: " + exception.Message,
                            "Error",
                            new Guid("00000000-0000-0000-0000-000000000001"),
                            MessageBoxButton.OK,
                            null,
                            null,
                            default(ContentDisplayMethod),
                            null,
                            null),
                        null,
                        null);
                }
            }
        }

        /// <summary>保存データをテンポラリファイルへ書き出す。</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createTemporaryFile() {
            string filePath;   // ファイル名

            for (int signalKind = 0; signalKind < M5kwR2JPqD.SaveItemList.Count; signalKind++) {
                filePath = GetTemporaryFilePath(M5kwR2JPqD.TemporaryDirectory, M5kwR2JPqD.FileSerialNumber, signalKind);
                c43wBlxPJP.File.Delete(filePath);
                using (var fs = new FileStream(filePath, FileMode.Create)) {
                    using (var sw = new BinaryWriter(fs)) {
                        for (var i = 0; i < M5kwR2JPqD.SaveItemList[signalKind].Count; i++) {
                            sw.Write(M5kwR2JPqD.SaveItemList[signalKind][i]);
                        }
                    }
                }

                // 保存データベースをクリアする
                M5kwR2JPqD.SaveItemList[signalKind].Clear();
            }
            M5kwR2JPqD.FileSerialNumber += 1;
        }
    }
}
