/*
 * Buffers periodically sampled signal values, checks them against per-signal alarm limits, and
 * writes full buffers to temporary binary files, one file per signal per batch.
 * savePeriodicalyMonitoredData fills one buffer column per call under DatabufferLock. When the
 * column index wraps, it checks free disk space, appends the buffer to SaveItemList and resets the
 * buffer. It then either calls WriteTemporaryFiles or sets DataSavingEvent to wake the Logging
 * loop. Both writers name files from FileDirectory, NumberOfFiles and the signal index, then
 * increment NumberOfFiles. RemoveTemporaryFiles deletes old temporary directories, either inline
 * or through a modeless wait dialog.
 */
using Core.Lib.UserControls.MessageWindowServices;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;

namespace MonCtrlLib {
    
    /// <summary>Monitor control presenter.</summary>
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable {
        /// <summary>
        /// Compared by exact equality. Buffer slots are reset to it after every transfer, and
        /// samples equal to it are never limit-checked.
        /// </summary>
        private const double FreezingValue = 9.87654321e+09;   // フリーズ値

        /// <summary>テンポラリファイルを削除する。</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteTemporaryFiles() {
            string[] directoryPaths;     // ディレクトリ名配列
            int i;                       // カウンタ
            string directoryPath;        // ディレクトリ名

            // A missing root means there is nothing to delete, so the method returns without
            // listing anything.
            if (!_fileSystem.Directory.Exists(GetTemporaryRootDirectory())) {
                return;
            }
            directoryPaths = _fileSystem.Directory.GetDirectories(GetTemporaryRootDirectory());

            for (i = 0; i < directoryPaths.Length; i++) {
                directoryPath = directoryPaths[i];
                // A directory listed a moment ago may already be gone; skipping it keeps Delete
                // from failing on it.
                if (!_fileSystem.Directory.Exists(directoryPath)) {
                    continue;
                }
                if (!IsTemporaryDirectory(directoryPath)) {
                    continue;
                }
                // RemoveDirectoryInUse comes from isOperationFromUI in RemoveTemporaryFiles. When
                // it is true, every temporary directory is deleted; when false, only the one whose
                // path string exactly equals FileDirectory is. Deletion is recursive.
                if (_model.RemoveDirectoryInUse || directoryPath == _model.FileDirectory) {
                    _fileSystem.Directory.Delete(directoryPath, true);
                }
            }
        }

        /// <summary>テンポラリファイルを削除するスレッドメソッド</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void TemporaryFileDeletingThread() {
            // Exceptions are logged, not rethrown, so the worker ends without surfacing errors to
            // the dialog caller. On .NET Framework, ThreadAbortException is still re-raised at the
            // end of its catch block.
            try {
                DeleteTemporaryFiles();
            } catch (ThreadAbortException) {
                _logger.Info(nameof(TemporaryFileDeletingThread) + " executed: The thread was terminated by a stop ordered from another thread.");
            } catch (Exception exception) {
                _logger.Error(nameof(TemporaryFileDeletingThread) + " Fatal exception executed: " + GetTemporaryRootDirectory()
                    + Environment.NewLine + "Description: " + exception.Message);
            }
        }

        /// <summary>保存データをテンポラリファイルへ書き出すスレッドメソッド</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void Logging() {
            string filePath;   // ファイル名

            // Each pass blocks on DataSavingEvent, which savePeriodicalyMonitoredData sets after
            // moving a full buffer into SaveItemList.
            while (!_model.IfApplicationIsShuttingDown) {
                // 保存要求を待つ
                _model.DataSavingEvent.WaitOne();
                // A wake-up during disposal or shutdown ends the thread without writing.
                if (_disposed || _model.IfApplicationIsShuttingDown) {
                    return;
                }

                // 信号ごとにテンポラリファイルへ書き出す
                for (int signalKind = 0; signalKind < _model.SaveItemList.Count; signalKind++) {
                    filePath = GenerateFilePath(_model.FileDirectory, _model.NumberOfFiles, signalKind);
                    if (_disposed || _model.IfApplicationIsShuttingDown) {
                        break;
                    }
                    // A failed delete is only logged, because FileMode.Create below truncates an
                    // existing file anyway.
                    try {
                        if (_fileSystem.File.Exists(filePath)) {
                            _fileSystem.File.Delete(filePath);
                        }
                    } catch (Exception exception) {
                        _logger.Error("Write data error. File: "
                                + filePath
                                + Environment.NewLine
                                + "Description: "
                                + exception.Message);
                    }
                    // Holding DatabufferLock stops the producer from appending to this list while
                    // it is written and cleared. If the writer lagged, the list may hold several
                    // batches, and they all go into this one file. Each double takes 8 bytes, so
                    // 1000 samples produce 8000 bytes.
                    lock (_model.DatabufferLock) {
                        using (var fileStream = new FileStream(filePath, FileMode.Create)) {
                            using (var sw = new BinaryWriter(fileStream)) {
                                for (var i = 0; i < _model.SaveItemList[signalKind].Count; i++) {
                                    sw.Write(_model.SaveItemList[signalKind][i]);
                                }
                            }
                        }

                        // 保存データベースをクリアする
                        _model.SaveItemList[signalKind].Clear();
                    }
                }
                // Advancing the counter makes the next batch use new file names instead of
                // overwriting these.
                _model.NumberOfFiles += 1;
            }
        }

        /// <summary>作成済みのテンポラリファイルを削除する処理メソッド</summary>
        /// <param name="showWaitDialog">true = 待機ダイアログを表示してスレッドで削除する / false = その場で削除する</param>
        /// <param name="isOperationFromUI">true = UIから操作 / false = UIから操作ではない</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveTemporaryFiles(bool showWaitDialog, bool isOperationFromUI) {
            IDialogWait dialogWait;
            // Stored on the model because DeleteTemporaryFiles reads it from there, not from a
            // parameter.
            _model.RemoveDirectoryInUse = isOperationFromUI;
            switch (showWaitDialog) {
                case true:
                    dialogWait = CreateWaitDialog(_messageWindowService);

                    // TemporaryFileDeletingThreadを立ち上げて、すでに作成してあるテンポラリファイルを削除する。
                    try {
                        // The user cannot cancel the deletion; the worker runs
                        // TemporaryFileDeletingThread, which swallows its own errors.
                        dialogWait.AbortPossible = false;
                        dialogWait.InfoMessage = "Logging Start.";
                        dialogWait.ShowModeless(TemporaryFileDeletingThread);
                    } finally {
                        // The finally block disposes the dialog even if setting a property or
                        // ShowModeless throws.
                        dialogWait?.Dispose();
                    }
                    break;
                case false:
                    try {
                        // Runs on the caller's thread and logs failures with the same message the
                        // threaded path uses.
                        DeleteTemporaryFiles();
                    } catch (Exception exception) {
                        _logger.Error(nameof(TemporaryFileDeletingThread) + " Fatal exception executed: " + GetTemporaryRootDirectory()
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
            // The whole method holds the lock shared with Logging, including the direct write
            // through WriteTemporaryFiles.
            lock (_model.DatabufferLock) {
                try {
                    bool abnormalDetected = false; // true = 基準信号のフリーズ、もしくは上下限超えを検出した

                    // 入力信号をデータバッファに格納し、上下限を超えた信号を調べる
                    for (var signalKind = 0; signalKind < signalNumber && signalKind < _model.Signals.Count; signalKind++) {
                        _model.DataBuffer[signalKind][_model.DataBufferFillIndex] = inputSignals[signalKind];

                        // If the currently alarmed signal now reads the freeze value, the alarm is
                        // kept and no later signal is limit-checked.
                        if (inputSignals[signalKind] == FreezingValue && signalKind == _model.AlarmedSignal) {
                            abnormalDetected = true;
                        }
                        // With limits 0..10 and inputs [5, 12, -1], index 1 sets AlarmedSignal to
                        // 1 and index 2 is skipped, so the lowest out-of-range index wins.
                        if (inputSignals[signalKind] == FreezingValue || abnormalDetected) continue;

                        if (inputSignals[signalKind] < _model.Signals[signalKind].AlarmLimitLow || inputSignals[signalKind] > _model.Signals[signalKind].AlarmLimitHigh) {
                            // 上下限を超えているなら
                            _model.AlarmedSignal = signalKind;
                            abnormalDetected = true;
                        }
                    }
                    // Only a call with no freeze on the alarmed signal and no limit breach clears
                    // the alarm.
                    if (!abnormalDetected) {
                        _model.AlarmedSignal = -1;
                    }

                    // データベースポインタに1を加算する
                    _model.DataBufferFillIndex++;
                    // With DataBufferLength 100, calls 1 to 99 return here, and the 100th resets
                    // the index and flushes.
                    if (_model.DataBufferFillIndex < DataBufferLength) {
                        return;
                    }
                    _model.DataBufferFillIndex = 0;

                    // 空き容量が足りなければ停止する
                    if (!(_model.MonitorSettings.GetFreeDiskSpaceForTemporaryFilesMB() > _model.MonitorSettings.MinimumFreeDiskSpace + _model.Signals.Count * GetTemporaryFileSizeMB())) {
                        _model.FreeDiskSpaceAlarm = true;
                        _model.MonitorState = MonitorState.stopped;
                        return;
                    }

                    // データバッファの内容を保存データへ移し、バッファをフリーズ値で埋める
                    for (int signalKind = 0; signalKind < _model.Signals.Count; signalKind++) {
                        for (int i = 0; i < DataBufferLength; i++) {
                            // Rows without a save list are not copied but are still reset.
                            if (signalKind < _model.SaveItemList.Count) {
                                _model.SaveItemList[signalKind].Add(_model.DataBuffer[signalKind][i]);
                            }
                            _model.DataBuffer[signalKind][i] = FreezingValue;
                        }
                    }

                    // The direct path writes on this thread while still holding the lock;
                    // otherwise the write is handed to Logging.
                    if (saveDirectly) {
                        WriteTemporaryFiles();
                    } else {
                        _model.DataSavingEvent.Set();
                    }
                } catch (Exception exception) {
                    // 何らかの例外が発生したら、ログファイルに出力する
                    _logger.Error(nameof(savePeriodicalyMonitoredData)
                        + Environment.NewLine
                        + "Description: " + exception.Message);

                    // ユーザーに通知する
                    _messageWindowService.ShowDialog(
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
        private void WriteTemporaryFiles() {
            // Unlike Logging, this path has no shutdown checks or try block, so errors reach
            // savePeriodicalyMonitoredData's catch, which logs them and shows a dialog.
            string filePath;   // ファイル名

            for (int signalKind = 0; signalKind < _model.SaveItemList.Count; signalKind++) {
                filePath = GenerateFilePath(_model.FileDirectory, _model.NumberOfFiles, signalKind);
                _fileSystem.File.Delete(filePath);
                using (var fs = new FileStream(filePath, FileMode.Create)) {
                    using (var sw = new BinaryWriter(fs)) {
                        for (var i = 0; i < _model.SaveItemList[signalKind].Count; i++) {
                            sw.Write(_model.SaveItemList[signalKind][i]);
                        }
                    }
                }

                // 保存データベースをクリアする
                _model.SaveItemList[signalKind].Clear();
            }
            // Advancing the counter after all signals gives the next batch new file names.
            _model.NumberOfFiles += 1;
        }
    }
}
