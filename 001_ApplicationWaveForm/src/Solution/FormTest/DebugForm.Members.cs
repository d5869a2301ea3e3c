/*
 * Holds the debug tab's state and event handlers. Check boxes, a combo box and numeric boxes push
 * their values into the presenter (ScopePresenter) or into static debug flags in SharedData.Debug
 * and ScopeData, and some of them then ask the presenter to recompute results. Copy buttons put
 * the active channel's filter or equalizer taps on the clipboard, one per line. The regression tab
 * keeps a grid of files gathered by drag and drop or folder browsing. The grid can be exported as
 * tab-separated text, its measurement columns can be rebuilt from the current item selection, and
 * its .wfs rows can be re-loaded one at a time or all in grid order.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ApplicationWaveForm.Shared;
using static ApplicationWaveForm.Scope;

namespace ApplicationWaveForm
{
    /// <summary>
    /// DebugForm members that none of its pieces declares: the fields the
    /// pieces use and the handlers the designer piece (bertwaveFiles/BertWaveTool/DebugForm.cs) wires.
    /// The regression tab's re-analysis engine (namespace ApplicationWaveForm.Regression, the .tsb reader)
    /// is not in the tree: its grid here lists the dropped files and re-loads settings files (.wfs) only.
    /// </summary>
    internal partial class DebugForm
    {
        private IContainer components = null;
        private ScopePresenter Presenter;
        private WaveFormResult myParent;
        private volatile bool IsbuttonLoopStop;
        /// <summary>
        /// Names of the regression grid columns that survive buttonRegressionUpdateColumns_Click,
        /// written without the "regressionColumn" prefix; while this is null, no existing column is
        /// kept.
        /// </summary>
        private string[] RegressionDefaultHeader;

        // files picked with the regression tab's correction buttons (kept for the re-analysis engine, which is not in the tree)
        private string regressionCorrectionPath, regressionFilterPath, regressionFilterDefinePath, regressionDelayCorrectionPath;

        /// <summary>
        /// 設定ファイル読込時にチャンネル構成を比較しない(デバッグ設定)
        /// </summary>
        internal static bool IsNotConsiderChannelStructure { get; set; }

        /// <summary>
        /// 設定ファイル読込時に60GHzスコープのオプション判定を使う(デバッグ設定)
        /// </summary>
        internal static bool IsJudge60GHzScopeOption { get; set; }

        /// <summary>
        /// Releases the designer container only on an explicit dispose (disposing true) and only if
        /// it was created, then lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        // ---- debug switches ----
        private void checkBox_InvalidTDECQNoiseCorrect_CheckedChanged_1(object sender, EventArgs e)
        {
            // The new switch state is stored first and only then is a recomputation requested, so
            // the update runs with the changed noise correction setting.
            Presenter.UpdateTDECQNoiseCorrection(checkBox_InvalidTDECQNoiseCorrect.Checked);
            Presenter.RequestUpdateResult();
        }

        private void checkBox_LinearityPowerCorrection_CheckedChanged(object sender, EventArgs e)
        {
            // Only stores the setting in the presenter; unlike the TDECQ switch, no result update
            // is requested here.
            Presenter.UpdateLinearityAnnex120DPowerCorrectionEnable(checkBox_LinearityPowerCorrection.Checked);
        }

        private void checkBox_ShowLinearityCorrectionLevel_CheckedChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 turns the check state into 1 when checked and 0 when unchecked, the
            // integer form this presenter call takes.
            Presenter.UpdateLinearityCorrectionLevelsEnable(Convert.ToInt32(checkBox_ShowLinearityCorrectionLevel.Checked));
        }

        private void checkBox_CorrectRawDUTNoise_CheckedChanged(object sender, EventArgs e)
        {
            Presenter.UpdateAnalogDUTNoiseCorrection(checkBox_CorrectRawDUTNoise.Checked);
        }

        private void checkBox_AllowAnyOptionFile_CheckedChanged(object sender, EventArgs e)
        {
            // Writes a process-wide debug flag directly; nothing is recomputed here, only later
            // code that reads SharedData.Debug sees the change.
            SharedData.Debug.AllowFileLoad_AnyOption = checkBox_AllowAnyOptionFile.Checked;
        }

        private void checkBox_CalibrationWarning10HWithTemperature_CheckedChanged(object sender, EventArgs e)
        {
            SharedData.Debug.IsCalibrationWarning10HWithTemperature = checkBox_CalibrationWarning10HWithTemperature.Checked;
        }

        private void checkBox_Sampling150kTo600k_CheckedChanged(object sender, EventArgs e)
        {
            SharedData.Debug.Sampling150kTo600k = checkBox_Sampling150kTo600k.Checked;
        }

        private void checkBox_OldOMACalculator_CheckedChanged(object sender, EventArgs e)
        {
            // Sets the flag directly on the model data instead of through a presenter update
            // method, so the result update has to be requested explicitly afterwards.
            Presenter.Model.Data.UseOldP0_P3 = checkBox_OldOMACalculator.Checked;
            Presenter.RequestUpdateResult();
        }

        private void comboBox_AnalogFilterPairType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when the list has no selection; returning avoids casting -1 into
            // the enum. The cast relies on the list entries being in the same order as the
            // AnalogFilterPairTypeVer values.
            if (comboBox_AnalogFilterPairType.SelectedIndex < 0) return;
            Presenter.UpdateAnalogFilterPairType((ScopeData.AnalogFilterPairTypeVer)comboBox_AnalogFilterPairType.SelectedIndex);
        }

        private void numericUpDown_RemoveRatioTotalNoise_ValueChanged(object sender, EventArgs e)
        {
            // The NumericUpDown decimal is converted to double and stored in a static field of
            // ScopeData, shared by all instances, before the results are recomputed.
            ScopeData.RemoveRatio_EstimateTotalNoise = (double)numericUpDown_RemoveRatioTotalNoise.Value;
            Presenter.RequestUpdateResult();
        }

        private void numericUpDown_VariableSamplingRate_ValueChanged(object sender, EventArgs e)
        {
            // The int cast truncates the decimal toward zero, so for example 12.9 becomes 12.
            Presenter.UpdateVariableSamplingRate((int)numericUpDown_VariableSamplingRate.Value);
        }

        // ---- tap copy (clipboard, one tap a line) ----
        private void CopyTaps(double[] taps)
        {
            // Clipboard.SetText throws on a null or empty string, so when there are no taps the
            // method leaves the clipboard unchanged instead.
            if (taps == null || taps.Length == 0) return;
            // The "R" round-trip format writes each double so that it parses back to exactly the
            // same value.
            Clipboard.SetText(string.Join(Environment.NewLine, taps.Select(t => t.ToString("R"))));
        }

        private void buttonCopyTap_Click(object sender, EventArgs e)
        {
            // Taps come from the active channel's currently selected digital filter; the
            // dictionary indexer is used here, so the selected filter needs an entry.
            var data = Presenter.Model.Data[Presenter.Model.Active.Channel];
            CopyTaps(data.DigitalFilters[data.Filter].Taps.Taps);
        }

        private void buttonCopyLowFreqTap_Click(object sender, EventArgs e)
        {
            var data = Presenter.Model.Data[Presenter.Model.Active.Channel];
            IFilterTaps taps;
            // TryGetValue makes a missing low-frequency filter for the selected filter a silent
            // no-op.
            if (data.DigitalLowFilters.TryGetValue(data.Filter, out taps)) CopyTaps(taps.Taps);
        }

        private void buttonCopyReduceEqTap_Click(object sender, EventArgs e)
        {
            // the equalizer taps the TDECQ noise reduction uses (as button_FeedbackEqTap_Click reads them)
            CopyTaps(Presenter.Model.Data[Presenter.Model.Active.Channel].EqualizerTap.Taps.Taps);
        }

        // ---- regression tab ----
        private void AddRegressionFile(string path)
        {
            // Rows.Add() returns the new row's index. The name column shows only the file name,
            // while the path column keeps the full path that LoadRegressionRow reads.
            int row = dataGridViewRegression.Rows.Add();
            dataGridViewRegression.Rows[row].Cells["regressionColumnName"].Value = Path.GetFileName(path);
            dataGridViewRegression.Rows[row].Cells["regressionColumnPath"].Value = path;
        }

        private void AddRegressionPath(string path)
        {
            if (Directory.Exists(path))
            {
                // A folder is searched recursively. The extension is lower-cased before the test,
                // so .TSB and .tsb both match, and files are added sorted by full path.
                foreach (var file in Directory.GetFiles(path, "*.*", SearchOption.AllDirectories)
                                              .Where(f => new[] { ".tsb", ".wfs" }.Contains(Path.GetExtension(f).ToLower())).OrderBy(f => f))
                    AddRegressionFile(file);
            }
            else if (File.Exists(path))
            {
                // A single existing file is added whatever its extension; a path that is neither a
                // folder nor a file is ignored.
                AddRegressionFile(path);
            }
        }

        private void dataGridViewRegression_DragDrop(object sender, DragEventArgs e)
        {
            // Drops that are not file lists give null from the as cast and are ignored; each
            // dropped name may be a folder or a file.
            var names = e.Data.GetData(DataFormats.FileDrop, false) as string[];
            if (names == null) return;
            foreach (var name in names) AddRegressionPath(name);
        }

        private void buttonRegressionOpen_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                // Only an OK result adds the folder; cancelling leaves the grid unchanged.
                if (dialog.ShowDialog(this) == DialogResult.OK) AddRegressionPath(dialog.SelectedPath);
            }
        }

        private void buttonRegressionClear_Click(object sender, EventArgs e)
        {
            dataGridViewRegression.Rows.Clear();
        }

        private string RegressionTable()
        {
            var text = new StringBuilder();
            // Columns are ordered by DisplayIndex, so the text follows the order the user sees
            // after dragging columns, not their creation order.
            var columns = dataGridViewRegression.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).ToList();
            text.AppendLine(string.Join("\t", columns.Select(c => c.HeaderText)));
            // Convert.ToString turns empty (null) cells into empty fields, so every row line has
            // as many tab-separated fields as the header.
            foreach (DataGridViewRow row in dataGridViewRegression.Rows)
                text.AppendLine(string.Join("\t", columns.Select(c => Convert.ToString(row.Cells[c.Index].Value))));
            return text.ToString();
        }

        private void buttonRegressionCopy_Click(object sender, EventArgs e)
        {
            // Copies the same tab-separated text that the save button writes to a file.
            Clipboard.SetText(RegressionTable());
        }

        private void buttonRegressionSave_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = "Text (*.txt)|*.txt|All files (*.*)|*.*" })
            {
                // The table is written only when a file name was confirmed; an existing file of
                // that name is overwritten.
                if (dialog.ShowDialog(this) == DialogResult.OK) File.WriteAllText(dialog.FileName, RegressionTable());
            }
        }

        private void buttonRegressionUpdateColumns_Click(object sender, EventArgs e)
        {
            // default columns + one column per measurement item selected now
            regressionColumns.Clear();
            // Collects the distinct measurement kinds of all non-empty selected items, so items
            // that share a Measurement collapse into one column.
            regressionColumns.AddRange(Presenter.Model.Data.ItemSelector.GetAllItemList().Where(i => !i.IsEmpty).Select(i => i.Measurement).Distinct());
            var defaults = RegressionDefaultHeader ?? new string[0];
            // ToList snapshots the columns before any is removed, because the column collection
            // cannot be changed while it is enumerated. A column stays only when its Name, minus
            // the "regressionColumn" prefix, is in the default header list.
            foreach (var column in dataGridViewRegression.Columns.Cast<DataGridViewColumn>().ToList())
                if (!defaults.Contains(column.Name.Replace("regressionColumn", ""))) dataGridViewRegression.Columns.Remove(column);
            // New columns carry the same prefix, so the next update removes them again unless they
            // are among the defaults.
            foreach (var item in regressionColumns)
                dataGridViewRegression.Columns.Add("regressionColumn" + item, item.ToString());
        }

        private void buttonRegressionLoad_Click(object sender, EventArgs e)
        {
            var row = dataGridViewRegression.CurrentRow;
            // Nothing happens when the grid has no current row.
            if (row == null) return;
            LoadRegressionRow(row);
        }

        private void buttonRegressionStart_Click(object sender, EventArgs e)
        {
            // Rows load in grid order and each load replaces the current settings, so after the
            // loop the form holds the settings of the last valid row.
            foreach (DataGridViewRow row in dataGridViewRegression.Rows) LoadRegressionRow(row);
        }

        private void LoadRegressionRow(DataGridViewRow row)
        {
            var path = Convert.ToString(row.Cells["regressionColumnPath"].Value);
            // A row whose file is missing or is not a .wfs file (compared case-insensitively) gets
            // an error mark instead of being loaded.
            if (!File.Exists(path) || Path.GetExtension(path).ToLower() != ".wfs")
            {
                row.ErrorText = "only settings files (.wfs) can be re-loaded here";
                return;
            }
            // After loading, the result is recomputed, then the row records the active channel and
            // any earlier error mark is cleared.
            LoadSetting(path);
            Presenter.RequestUpdateResult();
            row.Cells["regressionColumnCh"].Value = Presenter.Model.Active.Channel.ToString();
            row.ErrorText = string.Empty;
        }

        private string PickRegressionFile(string filter)
        {
            // The given filter pair is followed by an All files entry; the method returns null
            // when the dialog is cancelled.
            using (var dialog = new OpenFileDialog { Filter = filter + "|All files (*.*)|*.*" })
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
        }

        private void buttonRegressionLoadCorrection_Click(object sender, EventArgs e)
        {
            // The ?? operator keeps the previously picked path when the dialog is cancelled, and
            // the check box then shows whether any path is held.
            regressionCorrectionPath = PickRegressionFile("correction.xml|correction.xml") ?? regressionCorrectionPath;
            checkBoxRegressionCorrection.Checked = regressionCorrectionPath != null;
        }

        private void buttonRegressionLoadFilter_Click(object sender, EventArgs e)
        {
            regressionFilterPath = PickRegressionFile("FilterCorrection.xml|*.xml") ?? regressionFilterPath;
            checkBoxRegressionFilter.Checked = regressionFilterPath != null;
        }

        private void buttonRegressionLoadFilterDefine_Click(object sender, EventArgs e)
        {
            regressionFilterDefinePath = PickRegressionFile("FilterDefine.xml|*.xml") ?? regressionFilterDefinePath;
            checkBoxRegressionFilterDefine.Checked = regressionFilterDefinePath != null;
        }

        private void buttonRegressionLoadDelayCorrection_Click(object sender, EventArgs e)
        {
            regressionDelayCorrectionPath = PickRegressionFile("DelayCorrection.txt|*.txt") ?? regressionDelayCorrectionPath;
            checkBoxRegressionDelayCorrection.Checked = regressionDelayCorrectionPath != null;
        }

        private void checkBoxRegressionCorrection_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box with no file yet opens the picker through its button. Trace: the
            // box is checked with no path and the dialog is cancelled, so the path stays null. The
            // button then sets Checked to false, which runs this handler again with Checked false,
            // so nothing more happens and there is no loop.
            if (checkBoxRegressionCorrection.Checked && regressionCorrectionPath == null) buttonRegressionLoadCorrection.PerformClick();
        }

        private void checkBoxRegressionFilter_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxRegressionFilter.Checked && regressionFilterPath == null) buttonRegressionLoadFilter.PerformClick();
        }

        private void checkBoxRegressionFilterDefine_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxRegressionFilterDefine.Checked && regressionFilterDefinePath == null) buttonRegressionLoadFilterDefine.PerformClick();
        }

        private void checkBoxRegressionDelayCorrection_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxRegressionDelayCorrection.Checked && regressionDelayCorrectionPath == null) buttonRegressionLoadDelayCorrection.PerformClick();
        }
    }
}
