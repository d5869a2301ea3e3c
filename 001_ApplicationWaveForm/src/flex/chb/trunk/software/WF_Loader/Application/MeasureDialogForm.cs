/*
 * Drives a three-tab Measure dialog for the scope: mask test, equalizer (de-embedding, CTLE and
 * reference equalizer panels) and amplitude/time item selection. UpdateView copies the presenter's
 * model into every control and is the common refresh step after most handlers. Handlers toggle or
 * set one value through a presenter Update method, mostly via UpdateUnlessDisabled, so nothing
 * changes while the model's UIDisabled flag is set. Numeric values are edited in a keypad window
 * opened by ShowEditWindow, which scales each value to an integer and tags it with an EditItem
 * number and a GCHandle to this form. UpdateParameter scales the returned integer back by the same
 * power of ten. The item tab shows twelve items a page in three list views kept on the same row,
 * and adds or deletes measurement items for the active channel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using static ApplicationWaveForm.AppMngWrapper;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Scope Measure dialog: mask test, equalizer and amplitude/time item selection tabs.
    /// The numeric boxes of this dialog have no ScopeParameter: they open the cursor keypad window with this
    /// dialog as context, and the host calls back UpdateParameter with one of the EditItem numbers.
    /// </summary>
    internal partial class MeasureDialogForm : SettingDialogBase
    {
        #region Definition
        /// <summary>
        /// Numbers of the values edited through the cursor keypad window (dwParamID of the callback).
        /// </summary>
        internal enum EditItem : uint
        {
            /// <summary>
            /// Numbering starts at 1 and the members follow in order, so HitRatioMantissa is 2 and
            /// NumberOfPrecursors is 13. ShowEditWindow sends these numbers and UpdateParameter
            /// casts them back, so adding or reordering members changes both ends together.
            /// </summary>
            HitCount = 1,
            HitRatioMantissa,
            HitRatioExponent,
            MaskMargin,
            MaskAlignmentMarkerX1,
            MaskAlignmentMarkerXDelta,
            MaskAlignmentMarkerY1,
            MaskAlignmentMarkerYDelta,
            MaskAreaRestrictionAngle,
            MaskAreaRestrictionWidth,
            FiberEmulationFilterRate,
            EqualizerTapCount,
            NumberOfPrecursors,
        }

        /// <summary>
        /// Number of items of one page of the item selection list.
        /// </summary>
        private const int ItemsPerPage = 12;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Switches the three main tab buttons between their panels.
        /// </summary>
        private BERTWaveTabs Tabs;
        /// <summary>
        /// All three de-embedding tab buttons show the same panel; only the de-embedding set that
        /// deEmbeddingNumber points at changes.
        /// </summary>
        private BERTWaveTabs DeEmbeddingTabs;
        /// <summary>
        /// Handle to this form passed as the keypad context; it is allocated on first use in
        /// ShowEditWindow and freed in Dispose.
        /// </summary>
        private GCHandle contextHandle;
        /// <summary>
        /// The de-embedding set that the de-embedding panel shows and edits; it follows the tab
        /// chosen in OpenTabDeEmbedding.
        /// </summary>
        private Scope.DeEmbeddingNumber deEmbeddingNumber = Scope.DeEmbeddingNumber.DeEmbedding1;
        /// <summary>
        /// Item type listed in the item tab while pattern search is off; buttonItemType_Click
        /// toggles it between NRZ and PAM4.
        /// </summary>
        private Scope.SignalType itemSignalType = Scope.SignalType.NRZ;
        /// <summary>
        /// Zero-based page of the item list; GetValues resets it to 0 when it runs past the last
        /// page.
        /// </summary>
        private int itemPage = 0;
        /// <summary>
        /// Row index selected in all three list views at once, or -1 for none.
        /// </summary>
        private int selectedItemRow = -1;
        /// <summary>
        /// Whether Add and Delete act on the plain (Off) or the equalized (On) item; it is set by
        /// which list view was last pressed.
        /// </summary>
        private Scope.ReferenceEqualizer selectedItemEqualized = Scope.ReferenceEqualizer.Off;
        /// <summary>
        /// Row under the mouse when the button went down in a Base or EQ list, or -1; it drives
        /// drag selection and the check toggle on release.
        /// </summary>
        private int pressedItemRow = -1;
        #endregion

        #region Property
        /// <summary>
        /// File selection dialog while it is open (closed by WaveFormResult.CloseModalDialog).
        /// </summary>
        public FileSelectDialog FileDialog { get; private set; }
        #endregion

        #region Constructor
        public MeasureDialogForm(WaveFormResult Parent, ScopePresenter presenter)
            : base(Parent, presenter)
        {
            // The designer controls have to exist before the tab helpers below reference them.
            InitializeComponent();

            this.Tabs = new BERTWaveTabs();
            this.Tabs.Add(buttonMaskTestTab, panelMaskTest);
            this.Tabs.Add(buttonEqualizerTab, panelEqualizerTop);
            this.Tabs.Add(buttonAmplitudeTimeTab, panelItemSelection);
            // The dialog starts on the mask test tab.
            this.Tabs.VisibleUpdate(buttonMaskTestTab);

            this.DeEmbeddingTabs = new BERTWaveTabs();
            this.DeEmbeddingTabs.Add(buttonDeEmbeddingNo1_1Tab, panelDeEmbeddingSelect);
            this.DeEmbeddingTabs.Add(buttonDeEmbeddingNo1_2Tab, panelDeEmbeddingSelect);
            this.DeEmbeddingTabs.Add(buttonDeEmbeddingNo1_3Tab, panelDeEmbeddingSelect);
            this.DeEmbeddingTabs.VisibleUpdate(buttonDeEmbeddingNo1_1Tab);

            // Each list view gets one headerless column nearly as wide as the control, so the item
            // text spans the whole row.
            listViewHeadline.Columns.Add(string.Empty, listViewHeadline.Width - 4);
            listViewBase.Columns.Add(string.Empty, listViewBase.Width - 4);
            listViewEqualized.Columns.Add(string.Empty, listViewEqualized.Width - 4);

            // Starts with the de-embedding equalizer panel; UpdateEqualizerPanels shows each panel
            // according to its radio button.
            buttonRadioEqualizerSelect1.Checked = true;
        }
        #endregion

        #region Method
        /// <summary>
        /// Update every control from the model.
        /// </summary>
        public override void UpdateView()
        {
            // A call from another thread is re-run on the UI thread through Invoke, which waits
            // for it to finish; the original call then returns without touching any control.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(this.UpdateView));
                return;
            }

            var data = Presenter.Model.Data;
            var active = data.Active;
            // The same channel label is shown on all three tabs.
            string channelText = "Ch " + data.InnerActiveChannel.ToString();
            buttonMaskTestActiveChannel.Text = channelText;
            buttonTDECQActiveChannel.Text = channelText;
            buttonAmpTimeActiveChannel.Text = channelText;

            // Mask test
            buttonToggleMaskChannel.Checked = active.MaskTestEnabled;
            buttonToggleMaskChannel.Text = active.MaskTestEnabled ? "On" : "Off";
            // A null eye mask shows an empty button; otherwise the button shows the short name of
            // the mask at MaskIndex.
            buttonEyeMaskSelect.Text = data.EyeMask != null ? data.EyeMask.ShortName(data.MaskIndex) : string.Empty;
            buttonMaskTestMethod.Text = data.MaskMarginTestType == Scope.MaskMarginTestType.OneShot ? "One Shot" : "Continuous";
            buttonMaskMarginTestType.Text = data.MaskMarginType == Scope.MarginType.HitCount ? "Hit Count" : "Hit Ratio";
            // Only one of the hit count and hit ratio panels is visible, chosen by the margin
            // type.
            panelMaskHitCount.Visible = data.MaskMarginType == Scope.MarginType.HitCount;
            panelMaskHitRatio.Visible = data.MaskMarginType == Scope.MarginType.HitRatio;
            buttonMaskAlignMethod.Text = data.MaskAlignmentType == Scope.MaskAlignmentType.ZeroOneCrossing ? "Zero / One / Crossing" : "User Defined";
            // The marker scaling boxes only matter for user-defined alignment, so they are hidden
            // for zero/one/crossing.
            panelMaskAlignScaling.Visible = data.MaskAlignmentType == Scope.MaskAlignmentType.UserDefined;
            buttonMaskAreaRestriction.Checked = data.MaskAreaRestrictionEnabled;
            buttonMaskAreaRestriction.Text = data.MaskAreaRestrictionEnabled ? "On" : "Off";
            // The angle and width boxes stay visible but cannot be edited while area restriction
            // is off.
            textBoxMaskAreaRestrictionAngle.Enabled = data.MaskAreaRestrictionEnabled;
            textBoxMaskAreaRestrictionWidth.Enabled = data.MaskAreaRestrictionEnabled;
            textBoxMaskAreaRestrictionAngle.Text = data.MaskAreaRestrictionAngle.ToString();
            // Width shows two decimals, the same precision its keypad uses (digit 2).
            textBoxMaskAreaRestrictionWidth.Text = data.MaskAreaRestrictionWidth.ToString("0.00");
            // These helpers also refresh their boxes on their own after single-value changes
            // elsewhere in the form.
            GetValuesMaskMargin();
            GetValuesMaskAlignMarkers();

            // Equalizer
            buttonReferenceEqualizerEnabled.Checked = active.ReferenceEqualizer;
            buttonReferenceEqualizerEnabled.Text = active.ReferenceEqualizer ? "On" : "Off";
            buttonCTLEEnabled.Checked = active.CTLEEnabled;
            buttonCTLEEnabled.Text = active.CTLEEnabled ? "On" : "Off";
            buttonDeEmbeddingEnabled.Checked = active.DeEmbeddingEnabled;
            buttonDeEmbeddingEnabled.Text = active.DeEmbeddingEnabled ? "On" : "Off";
            buttonEqualizerType.Text = active.EqualizerType.ToString();
            buttonToggleDisplayEqualizedWaveform.Checked = active.DisplayEqualizedWaveform;
            buttonToggleDisplayEqualizedWaveform.Text = active.DisplayEqualizedWaveform ? "On" : "Off";
            buttonLoadCTLEFile.Text = data.CTLEFileName;
            // File name, mode, flip and port numbering all come from the de-embedding set chosen
            // by the de-embedding tab.
            var deEmbedding = data[deEmbeddingNumber];
            buttonLoadDeEmbeddingFile.Text = deEmbedding.DeEmbeddingFileName;
            buttonDeEmbeddingMode.Text = deEmbedding.DeEmbeddingMode == Scope.DeEmbeddingMode.DeEmbedding ? "De-embedding" : "Embedding";
            buttonFlipSParameter.Checked = deEmbedding.FlipSParameter;
            buttonFlipSParameter.Text = deEmbedding.FlipSParameter ? "On" : "Off";
            // OneToTwo shows as 1234 and any other numbering shows as 1324.
            buttonPortNumbering.Text = deEmbedding.PortNumbering == DeEmbedding.PortNumbering.OneToTwo ? "1234" : "1324";
            buttonAntialiasingFilter.Checked = data.AntialiasingFilter;
            buttonAntialiasingFilter.Text = data.AntialiasingFilter ? "On" : "Off";
            buttonFiberEmulation.Checked = active.FiberEmulationFilterEnable;
            buttonFiberEmulation.Text = active.FiberEmulationFilterEnable ? "On" : "Off";
            textBoxFiberEmulationFilter.Enabled = active.FiberEmulationFilterEnable;
            textBoxFiberEmulationFilter.Text = active.FiberEmulationFilterRate.ToString("0.0");
            textBoxTapCount.Text = active.EqualizerTapCount.ToString();
            textBoxPrecursors.Text = active.NumberOfPrecursors.ToString();
            // Auto is labelled Coarse and any other setting Fine; the button toggles between Auto
            // and Fast.
            buttonEqualizerTapCalculateSetting.Text = active.TapCalculateSetting == Scope.TapCalculateSetting.Auto ? "Coarse" : "Fine";
            labelEqualizerTapStatus.Text = active.TapCalculateReason.ToString();
            // The tap box is not rewritten while it has focus, so text the user is typing survives
            // refreshes that arrive meanwhile.
            if (!textBoxTapEdit.Focused)
            {
                // Lists the first EqualizerTapCount taps with six decimals in invariant culture,
                // for example taps 0.1 and -0.25 give "0.100000,-0.250000", the format
                // textBoxTapEdit_Leave parses back.
                textBoxTapEdit.Text = string.Join(",", Enumerable.Range(0, active.EqualizerTapCount)
                    .Select(i => active.EqualizerTap[(Scope.TapIndex)i].ToString("0.000000", CultureInfo.InvariantCulture)));
            }
            // The guide label appears only when no equalizer option is installed.
            labelEqualizerNoGuide.Visible = !data.IsAnyEqualizerOptionInstalled;
            UpdateEqualizerPanels();

            // Amplitude/Time
            buttonToggleAmpTimeDisplayResult.Checked = data.AmplitudeTimeDisplayResult;
            buttonToggleAmpTimeDisplayResult.Text = data.AmplitudeTimeDisplayResult ? "On" : "Off";
            // The item lists are repopulated last, after every other tab has been updated.
            GetValues();
        }

        /// <summary>
        /// Update the item selection lists from the measurement items of the model.
        /// </summary>
        public void GetValues()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(this.GetValues));
                return;
            }

            // The page count rounds up: 25 items give (25 + 11) / 12 = 3 pages. An empty list
            // still counts as one page, so the label reads Page: 1.
            var items = GetSelectionItems();
            int pageCount = Math.Max(1, (items.Length + ItemsPerPage - 1) / ItemsPerPage);
            // Running past the last page wraps to the first, which is how repeated presses of the
            // page button cycle: with 3 pages, index 2 plus one gives 3, which becomes 0.
            if (itemPage >= pageCount)
            {
                itemPage = 0;
            }
            buttonSignalType.Text = "Item Type: " + itemSignalType.ToString();
            buttonPage.Text = string.Format("Page: {0}", itemPage + 1);

            // BeginUpdate stops redrawing while all three lists are cleared and refilled.
            listViewHeadline.BeginUpdate();
            listViewBase.BeginUpdate();
            listViewEqualized.BeginUpdate();
            listViewHeadline.Items.Clear();
            listViewBase.Items.Clear();
            listViewEqualized.Items.Clear();
            // Each row on the page adds one entry to each list, with the item type in Tag. The
            // Base and EQ entries have no text; listViewCh_DrawItem draws their cells.
            foreach (var itemType in items.Skip(itemPage * ItemsPerPage).Take(ItemsPerPage))
            {
                // The headline shows the item's name for the active channel.
                listViewHeadline.Items.Add(itemType.GetItemName(Presenter.Model.Data, Presenter.Model.Data.InnerActiveChannel)).Tag = itemType;
                listViewBase.Items.Add(string.Empty).Tag = itemType;
                listViewEqualized.Items.Add(string.Empty).Tag = itemType;
            }
            listViewHeadline.EndUpdate();
            listViewBase.EndUpdate();
            listViewEqualized.EndUpdate();
            // The previously selected row is kept only if that row still exists on the refilled
            // page; otherwise the selection is cleared.
            SelectItemRow(selectedItemRow < listViewHeadline.Items.Count ? selectedItemRow : -1);
        }

        /// <summary>
        /// The measurement condition changed (pattern search on/off): start the item selection again on the items of the new condition.
        /// </summary>
        public void UpdateMeasurementCondition()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(this.UpdateMeasurementCondition));
                return;
            }

            // The page and selection are reset because the item set may have changed completely;
            // the full refresh then repopulates the lists.
            itemPage = 0;
            selectedItemRow = -1;
            UpdateView();
        }

        /// <summary>
        /// Update the mask alignment marker boxes from the model.
        /// </summary>
        public void GetValuesMaskAlignMarkers()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(this.GetValuesMaskAlignMarkers));
                return;
            }

            // X markers are single model values shared by all channels, while Y markers are read
            // from the active channel's entry.
            var channel = Presenter.Model.Data.InnerActiveChannel;
            buttonMaskAlignMarkersOnOff.Checked = Presenter.Model.Data.MaskAlignMarkersEnabled;
            buttonMaskAlignMarkersOnOff.Text = Presenter.Model.Data.MaskAlignMarkersEnabled ? "Display On" : "Display Off";
            textBoxMaskScalingX1.Text = Presenter.Model.Data.MaskAlignmentMarkerX1.ToString("0.00");
            textBoxMaskScalingXDelta.Text = Presenter.Model.Data.MaskAlignmentMarkerXDelta.ToString("0.00");
            textBoxMaskScalingY1.Text = Presenter.Model[channel].MaskAlignmentMarkerY1.ToString("0.00");
            textBoxMaskScalingYDelta.Text = Presenter.Model[channel].MaskAlignmentMarkerYDelta.ToString("0.00");
        }

        /// <summary>
        /// Update the mask margin and hit count / ratio boxes from the model.
        /// </summary>
        public void GetValuesMaskMargin()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(this.GetValuesMaskMargin));
                return;
            }

            // Margin shows as a whole number, hit count with thousands separators (1234567 as
            // 1,234,567), and the ratio mantissa with one decimal.
            textBoxMaskMargin.Text = Presenter.Model.Data.Active.MaskMargin.ToString("0");
            textBoxHitCount.Text = Presenter.Model.Data.HitCount.ToString("#,0");
            textBoxHitRatio.Text = Presenter.Model.Data.HitRatioMantissa.ToString("0.0");
            // The exponent is stored as a negative number and shown by its absolute value with two
            // digits, so -6 displays as E-06.
            buttonHitRatio.Text = string.Format("E-{0:00}", Math.Abs(Presenter.Model.Data.HitRatioExponent));
        }

        /// <summary>
        /// A value of the cursor keypad window changed: give it to the presenter.
        /// </summary>
        public override void UpdateParameter(AECHANGEEDITBOXELEMENT pElement)
        {
            if (this.InvokeRequired)
            {
                // The keypad element is passed along so the UI-thread call handles the same value.
                this.Invoke(new Action<AECHANGEEDITBOXELEMENT>(this.UpdateParameter), pElement);
                return;
            }

            var channel = Presenter.Model.Data.InnerActiveChannel;
            // nNewValue is the edited value multiplied by 10^digit in ShowEditWindow, and each
            // case divides by the same power. For example, a hit ratio mantissa of 2.5 arrives as
            // 25 and is passed on as 2.5.
            long value = pElement.nNewValue;
            // A parameter number that matches no case changes nothing, but the view is still
            // refreshed.
            switch ((EditItem)pElement.dwParamID)
            {
                case EditItem.HitCount:
                    Presenter.UpdateHitCount(value);
                    break;
                case EditItem.HitRatioMantissa:
                    Presenter.UpdateHitRatioMantissa(value / 10.0);
                    break;
                case EditItem.HitRatioExponent:
                    // Integer items use digit 0 in ShowEditWindow, so they are passed on unscaled.
                    Presenter.UpdateHitRatioExponent((int)value);
                    break;
                case EditItem.MaskMargin:
                    Presenter.UpdateMaskMargin(Scope.ChannelType.ACTIVE, value);
                    break;
                case EditItem.MaskAlignmentMarkerX1:
                    Presenter.UpdateMaskAlignmentMarkerX1(value / 100.0);
                    break;
                case EditItem.MaskAlignmentMarkerXDelta:
                    Presenter.UpdateMaskAlignmentMarkerXDelta(value / 100.0);
                    break;
                case EditItem.MaskAlignmentMarkerY1:
                    Presenter.UpdateMaskAlignmentMarkerY1(channel, value / 100.0);
                    break;
                case EditItem.MaskAlignmentMarkerYDelta:
                    Presenter.UpdateMaskAlignmentMarkerYDelta(channel, value / 100.0);
                    break;
                case EditItem.MaskAreaRestrictionAngle:
                    Presenter.UpdateMaskAreaRestrictionAngle((int)value);
                    break;
                case EditItem.MaskAreaRestrictionWidth:
                    Presenter.UpdateMaskAreaRestrictionWidth(value / 100.0);
                    break;
                case EditItem.FiberEmulationFilterRate:
                    Presenter.UpdateFiberEmulationFilterRate(Scope.ChannelType.ACTIVE, value / 10.0);
                    break;
                case EditItem.EqualizerTapCount:
                    Presenter.UpdateEqualizerTapCount(Scope.ChannelType.ACTIVE, (int)value);
                    break;
                case EditItem.NumberOfPrecursors:
                    Presenter.UpdateNumberOfPrecursors(Scope.ChannelType.ACTIVE, (int)value);
                    break;
            }
            // Everything is refreshed because one change, such as the tap count, also alters other
            // shown values such as the tap list.
            UpdateView();
        }

        /// <summary>
        /// Open the cursor keypad window for one value of this dialog.
        /// </summary>
        /// <param name="item">Value number given back in UpdateParameter.</param>
        /// <param name="name">Name shown in the window.</param>
        /// <param name="digit">Number of decimals (the window works on value * 10^digit).</param>
        private void ShowEditWindow(EditItem item, string name, double current, double lower, double upper, int digit)
        {
            // While the UI is disabled no keypad opens, so no value can be changed through it.
            if (Presenter.Model.Data.UIDisabled)
            {
                return;
            }
            // The handle is allocated once and reused for every later keypad call until Dispose
            // frees it.
            if (!contextHandle.IsAllocated)
            {
                contextHandle = GCHandle.Alloc(this);
            }

            // digit sets the fixed-point scale: digit 2 gives a coefficient of 100, so a current
            // value of 0.35 with limits 0.01 and 1.0 is sent as 35, 1 and 100.
            double coefficient = Math.Pow(10, digit);
            // Limits and values are rounded after scaling, so a product that lands just below a
            // whole number through floating-point error still becomes that number.
            var info = new AEEDITBOXINFO
            {
                dwType = (uint)ParameterType.AE_PARAMTYPE_SIGNEDNUM,
                dwParamID = (uint)item,
                bRound = 1,
                nLowerLimit = (long)Math.Round(lower * coefficient),
                nUpperLimit = (long)Math.Round(upper * coefficient),
                szParamName = name,
                dwUnit = (uint)ParamUnits.AE_PARAMUNIT_ID_NONE,
                dwOffset = (uint)digit,
                dwIncrement = 1,
                nDefaultValue = (long)Math.Round(current * coefficient),
                nCurrentValue = (long)Math.Round(current * coefficient),
                pFunction = pParamCallBack,
                pContext = GCHandle.ToIntPtr(contextHandle),
                hWnd = this.Handle,
            };
            // This form's window handle serves both as the keypad owner and as hWnd in the info
            // block.
            AmIfShowCursorKeypadWindow(this.Handle, ref info);
        }

        /// <summary>
        /// Give a change to the presenter unless the UI is disabled, then show the model again.
        /// </summary>
        private void UpdateUnlessDisabled(Action update)
        {
            // The refresh runs even when the change is skipped, so the controls fall back to the
            // model values.
            if (!Presenter.Model.Data.UIDisabled)
            {
                update();
            }
            UpdateView();
        }

        /// <summary>
        /// Show the equalizer setting panel of the selected equalizer (No.1 De-embedding, No.2 CTLE, No.3 TDECQ).
        /// </summary>
        private void UpdateEqualizerPanels()
        {
            // Each panel's visibility follows its own radio button.
            panelDeEmbeddingEqualizer.Visible = buttonRadioEqualizerSelect1.Checked;
            panelCTLEEqualizer.Visible = buttonRadioEqualizerSelect2.Checked;
            panelReferenceEqualizer.Visible = buttonRadioEqualizerSelect3.Checked;
        }

        /// <summary>
        /// Items of the item selection list: the pattern search items while pattern search is on, else those of the item type.
        /// </summary>
        private Scope.MeasurementItemType[] GetSelectionItems()
        {
            // Pattern search overrides the NRZ/PAM4 choice.
            if (Presenter.Model.Data.PatternSearchEnable)
            {
                return Scope.JitterPatternSearchItems;
            }
            return itemSignalType == Scope.SignalType.PAM4 ? Scope.PAM4AmplitudeTimeSelectionItems : Presenter.Model.NRZAmplitudeTimeItems;
        }

        /// <summary>
        /// Measurement item already set for the active channel, or null.
        /// </summary>
        private MeasurementItem FindItem(Scope.MeasurementItemType itemType, Scope.ReferenceEqualizer equalized)
        {
            // Looks up by item type, active channel and equalized state, so one type can exist
            // twice on a channel: once plain and once equalized.
            return Presenter.Model.Data.ItemSelector.FindWorkObject(itemType, Presenter.Model.Data.InnerActiveChannel, equalized);
        }

        private void SelectItemRow(int row)
        {
            // Stores the row, then sets Selected on that row in all three lists and clears the
            // others; -1 clears every list. Invalidate makes the owner-drawn Base and EQ cells
            // repaint their highlight.
            selectedItemRow = row;
            foreach (var list in new[] { listViewHeadline, listViewBase, listViewEqualized })
            {
                for (int i = 0; i < list.Items.Count; i++)
                {
                    list.Items[i].Selected = i == row;
                }
                list.Invalidate();
            }
        }

        private void AddItem(Scope.MeasurementItemType itemType, Scope.ReferenceEqualizer equalized)
        {
            // The presenter is asked to add only when no item of this type and equalized state
            // exists yet for the active channel, so no duplicates are created.
            if (FindItem(itemType, equalized) == null)
            {
                Presenter.UpdateAddMeasureItem(Scope.ChannelType.ACTIVE, itemType, equalized, true);
            }
        }

        private void DeleteItem(Scope.MeasurementItemType itemType, Scope.ReferenceEqualizer equalized)
        {
            var item = FindItem(itemType, equalized);
            if (item != null)
            {
                // The found item is cleared in place, then the selector realigns its items from
                // the first, and finally the presenter updates the conditions for deleted items.
                item.Clear();
                Presenter.Model.Data.ItemSelector.AlignItemsFromFirst();
                Presenter.UpdateConditionForDeletedMeasureItems();
            }
        }

        private static void DrawHeadLine(Graphics graphics, Label label, int right)
        {
            using (Pen penGray = new Pen(Brushes.DarkGray, 2.0f))
            using (Pen penWhite = new Pen(Brushes.White, 2.0f))
            {
                // Draws a gray line at the label's vertical middle and a white one 2 pixels lower,
                // from 10 pixels right of the label to 10 pixels before the given right edge.
                int y = label.Top + label.Height / 2;
                graphics.DrawLine(penGray, label.Right + 10, y, right - 10, y);
                graphics.DrawLine(penWhite, label.Right + 10, y + 2, right - 10, y + 2);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The keypad context handle is freed whether or not disposing is true, but only if it
            // was ever allocated.
            if (contextHandle.IsAllocated)
            {
                contextHandle.Free();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Event
        private void MeasureDialogForm_Load(object sender, EventArgs e)
        {
            // Fills the controls when the form is first loaded.
            UpdateView();
        }

        private void OpenTab(object sender, EventArgs e)
        {
            // Tab changes are ignored while the UI is disabled, unlike de-embedding tab changes.
            if (Presenter.Model.Data.UIDisabled)
            {
                return;
            }
            Tabs.VisibleUpdate((Button)sender);
            UpdateView();
        }

        private void OpenTabDeEmbedding(object sender, EventArgs e)
        {
            DeEmbeddingTabs.VisibleUpdate((Button)sender);
            // Maps the clicked tab to its de-embedding set; any sender other than tabs 2 and 3
            // selects set 1.
            deEmbeddingNumber = sender == buttonDeEmbeddingNo1_3Tab ? Scope.DeEmbeddingNumber.DeEmbedding3
                : sender == buttonDeEmbeddingNo1_2Tab ? Scope.DeEmbeddingNumber.DeEmbedding2 : Scope.DeEmbeddingNumber.DeEmbedding1;
            UpdateView();
        }

        private void buttonActiveChannel_Click(object sender, EventArgs e)
        {
            // Only asks the presenter to switch the active channel; no refresh happens in this
            // handler.
            Presenter.UpdateActiveChannel();
        }

        #region Mask test
        private void buttonToggleMaskChannel_Click(object sender, EventArgs e)
        {
            // The new value is the negation of the active channel's current mask test state.
            UpdateUnlessDisabled(() => Presenter.UpdateMaskTestEnabled(Scope.ChannelType.ACTIVE, !Presenter.Model.Data.Active.MaskTestEnabled));
        }

        private void buttonEyeMaskSelect_Click(object sender, EventArgs e)
        {
            if (Presenter.Model.Data.UIDisabled)
            {
                return;
            }
            // SelectFile returns null on cancel, so the mask changes only when a file was picked;
            // the view refreshes either way.
            string fileName = SelectFile("Eye Mask Select", ScopeData.MaskPath);
            if (fileName != null)
            {
                Presenter.UpdateEyeMaskFile(fileName);
            }
            UpdateView();
        }

        private void buttonMaskTestMethod_Click(object sender, EventArgs e)
        {
            // OneShot becomes Continuous, and any other value becomes OneShot.
            UpdateUnlessDisabled(() => Presenter.UpdateMaskMarginTestType(Presenter.Model.Data.MaskMarginTestType == Scope.MaskMarginTestType.OneShot
                ? Scope.MaskMarginTestType.Continuous : Scope.MaskMarginTestType.OneShot));
        }

        private void buttonMaskMarginTestType_Click(object sender, EventArgs e)
        {
            UpdateUnlessDisabled(() => Presenter.UpdateMaskMarginType(Presenter.Model.Data.MaskMarginType == Scope.MarginType.HitCount
                ? Scope.MarginType.HitRatio : Scope.MarginType.HitCount));
        }

        private void buttonMaskMarginTest_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                // Runs the margin calculation for the active channel and refreshes only the margin
                // boxes, not the whole view.
                Presenter.CalculateMaskMargin(Presenter.Model.Data.InnerActiveChannel);
            }
            GetValuesMaskMargin();
        }

        private void buttonMaskUpdate_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                // No refresh follows this call.
                Presenter.UpdateCurrentMeasurementMask();
            }
        }

        private void buttonMaskAlignMethod_Click(object sender, EventArgs e)
        {
            UpdateUnlessDisabled(() => Presenter.UpdateMaskAlignmentType(Presenter.Model.Data.MaskAlignmentType == Scope.MaskAlignmentType.ZeroOneCrossing
                ? Scope.MaskAlignmentType.UserDefined : Scope.MaskAlignmentType.ZeroOneCrossing));
        }

        private void buttonMaskAlignMarkersOnOff_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateMaskAlignmentMarkersEnabled(!Presenter.Model.Data.MaskAlignMarkersEnabled);
            }
            GetValuesMaskAlignMarkers();
        }

        private void buttonMaskAlignMarkerCenter_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                // Put the marker rectangle in the middle of the waveform area.
                Presenter.UpdateMaskAlignmentMarkerX1Pixel((Scope.SamplingDataSize.Width - Presenter.Model.Data.MaskAlignmentMarkerXDeltaPixel) / 2);
                // Integer division centres the rectangle: for example, a height of 500 pixels and
                // a Y delta of 101 give (500 - 101) / 2 = 199.
                Presenter.UpdateMaskAlignmentMarkerY1Pixel((Scope.SamplingDataSize.Height - Presenter.Model.Data.MaskAlignmentMarkerYDeltaPixel) / 2);
            }
            GetValuesMaskAlignMarkers();
        }

        private void buttonMaskAreaRestriction_Click(object sender, EventArgs e)
        {
            UpdateUnlessDisabled(() => Presenter.UpdateMaskAreaRestrictionEnabled(!Presenter.Model.Data.MaskAreaRestrictionEnabled));
        }

        private void buttonHitRatio_Click(object sender, EventArgs e)
        {
            // The exponent has no decimals and is limited to -12 through -1.
            ShowEditWindow(EditItem.HitRatioExponent, "Hit Ratio Exponent", Presenter.Model.Data.HitRatioExponent, -12, -1, 0);
        }

        private void textBoxHitRatio_MouseClick(object sender, MouseEventArgs e)
        {
            // The mantissa uses one decimal in the range 1.0 to 9.0, which the keypad receives as
            // 10 to 90.
            ShowEditWindow(EditItem.HitRatioMantissa, "Hit Ratio", Presenter.Model.Data.HitRatioMantissa, 1.0, 9.0, 1);
        }

        private void textBoxHitRatio_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any key press in the box opens the keypad instead of typing; the click handler does
            // not read its event arguments, so null is passed.
            textBoxHitRatio_MouseClick(sender, null);
        }

        private void textBoxHitRatio_TextChanged(object sender, EventArgs e)
        {
            // The multiplication sign next to the mantissa shows only while the box has text.
            labelHitRatioX.Visible = textBoxHitRatio.Text.Length > 0;
        }

        private void textBoxHitCount_MouseClick(object sender, MouseEventArgs e)
        {
            // Hit count is an integer from 1 to 999999999.
            ShowEditWindow(EditItem.HitCount, "Hit Count", Presenter.Model.Data.HitCount, 1, 999999999, 0);
        }

        private void textBoxHitCount_KeyPress(object sender, KeyPressEventArgs e)
        {
            textBoxHitCount_MouseClick(sender, null);
        }

        private void textBoxHitCount_TextChanged(object sender, EventArgs e)
        {
            // Clears any highlighted selection after the text is rewritten.
            textBoxHitCount.SelectionLength = 0;
        }

        private void textBoxMaskMargin_MouseClick(object sender, MouseEventArgs e)
        {
            // Margin is a whole number from -100 to 100.
            ShowEditWindow(EditItem.MaskMargin, "Mask Margin", Presenter.Model.Data.Active.MaskMargin, -100, 100, 0);
        }

        private void textBoxMaskMargin_KeyPress(object sender, KeyPressEventArgs e)
        {
            textBoxMaskMargin_MouseClick(sender, null);
        }

        private void textBoxMaskScalingX1_MouseClick(object sender, MouseEventArgs e)
        {
            var data = Presenter.Model.Data;
            // X1 is bounded by the displayed bit span, from BitOffset to BitOffset + BitScale.
            ShowEditWindow(EditItem.MaskAlignmentMarkerX1, "X1", data.MaskAlignmentMarkerX1, data.BitOffset, data.BitOffset + data.BitScale, 2);
        }

        private void textBoxMaskScalingX1_KeyPress(object sender, KeyPressEventArgs e)
        {
            textBoxMaskScalingX1_MouseClick(sender, null);
        }

        private void textBoxMaskScalingX1_TextChanged(object sender, EventArgs e)
        {
            textBoxMaskScalingX1.SelectionLength = 0;
        }

        private void textBoxMaskScalingXDelta_MouseClick(object sender, MouseEventArgs e)
        {
            var data = Presenter.Model.Data;
            // dX is capped so that X1 + dX cannot pass the right end: with BitOffset 0, BitScale 2
            // and X1 0.5, the limit is 1.5.
            ShowEditWindow(EditItem.MaskAlignmentMarkerXDelta, "dX", data.MaskAlignmentMarkerXDelta, 0,
                data.BitOffset + data.BitScale - data.MaskAlignmentMarkerX1, 2);
        }

        private void textBoxMaskScalingXDelta_KeyPress(object sender, KeyPressEventArgs e)
        {
            textBoxMaskScalingXDelta_MouseClick(sender, null);
        }

        private void textBoxMaskScalingXDelta_TextChanged(object sender, EventArgs e)
        {
            textBoxMaskScalingXDelta.SelectionLength = 0;
        }

        private void textBoxMaskScalingY1_MouseClick(object sender, MouseEventArgs e)
        {
            var channel = Presenter.Model.Data.InnerActiveChannel;
            var data = Presenter.Model.Data[channel];
            // Y1 is bounded by the active channel's visible vertical range, from YTop - YRange up
            // to YTop.
            ShowEditWindow(EditItem.MaskAlignmentMarkerY1, "Y1", Presenter.Model[channel].MaskAlignmentMarkerY1, data.YTop - data.YRange, data.YTop, 2);
        }

        private void textBoxMaskScalingY1_KeyPress(object sender, KeyPressEventArgs e)
        {
            textBoxMaskScalingY1_MouseClick(sender, null);
        }

        private void textBoxMaskScalingY1_TextChanged(object sender, EventArgs e)
        {
            textBoxMaskScalingY1.SelectionLength = 0;
        }

        private void textBoxMaskScalingYDelta_MouseClick(object sender, MouseEventArgs e)
        {
            var channel = Presenter.Model.Data.InnerActiveChannel;
            var data = Presenter.Model.Data[channel];
            // dY is capped so the rectangle stays above the bottom edge: with YTop 100, YRange 200
            // and Y1 40, the bottom is -100 and the limit is 140.
            ShowEditWindow(EditItem.MaskAlignmentMarkerYDelta, "dY", Presenter.Model[channel].MaskAlignmentMarkerYDelta, 0,
                Presenter.Model[channel].MaskAlignmentMarkerY1 - (data.YTop - data.YRange), 2);
        }

        private void textBoxMaskScalingYDelta_KeyPress(object sender, KeyPressEventArgs e)
        {
            textBoxMaskScalingYDelta_MouseClick(sender, null);
        }

        private void textBoxMaskScalingYDelta_TextChanged(object sender, EventArgs e)
        {
            textBoxMaskScalingYDelta.SelectionLength = 0;
        }

        private void textBoxMaskAreaRestrictionAngle_MouseClick(object sender, MouseEventArgs e)
        {
            // Angle is a whole number from -90 to 90.
            ShowEditWindow(EditItem.MaskAreaRestrictionAngle, "Angle", Presenter.Model.Data.MaskAreaRestrictionAngle, -90, 90, 0);
        }

        private void textBoxMaskAreaRestrictionAngle_TextChanged(object sender, EventArgs e)
        {
            textBoxMaskAreaRestrictionAngle.SelectionLength = 0;
        }

        private void textBoxMaskAreaRestrictionWidth_MouseClick(object sender, MouseEventArgs e)
        {
            // Width uses two decimals in the range 0.01 to 1.0.
            ShowEditWindow(EditItem.MaskAreaRestrictionWidth, "Width", Presenter.Model.Data.MaskAreaRestrictionWidth, 0.01, 1.0, 2);
        }

        private void textBoxMaskAreaRestrictionWidth_TextChanged(object sender, EventArgs e)
        {
            textBoxMaskAreaRestrictionWidth.SelectionLength = 0;
        }

        private void panelMaskTest_Paint(object sender, PaintEventArgs e)
        {
            // Draws a separator line after each of three section labels, across the panel's width.
            DrawHeadLine(e.Graphics, label12, panelMaskTest.Width);
            DrawHeadLine(e.Graphics, label17, panelMaskTest.Width);
            DrawHeadLine(e.Graphics, label11, panelMaskTest.Width);
        }
        #endregion

        #region Equalizer
        private void buttonRadioEqualizerSelectX_CheckedChanged(object sender, EventArgs e)
        {
            // Any equalizer radio button change re-evaluates all three panels.
            UpdateEqualizerPanels();
        }

        private void buttonReferenceEqualizerEnabled_Click(object sender, EventArgs e)
        {
            UpdateUnlessDisabled(() => Presenter.UpdateReferenceEqualizer(Scope.ChannelType.ACTIVE, !Presenter.Model.Data.Active.ReferenceEqualizer));
        }

        private void buttonCTLEEnabled_Click(object sender, EventArgs e)
        {
            UpdateUnlessDisabled(() => Presenter.UpdateCTLEEnabled(Scope.ChannelType.ACTIVE, !Presenter.Model.Data.Active.CTLEEnabled));
        }

        private void buttonDeEmbeddingEnabled_Click(object sender, EventArgs e)
        {
            UpdateUnlessDisabled(() => Presenter.UpdateDeEmbeddingEnabled(Scope.ChannelType.ACTIVE, !Presenter.Model.Data.Active.DeEmbeddingEnabled));
        }

        private void buttonEqualizerType_Click(object sender, EventArgs e)
        {
            // TDECQ becomes Linear, and any other type becomes TDECQ.
            UpdateUnlessDisabled(() => Presenter.UpdateEqualizerType(Scope.ChannelType.ACTIVE, Presenter.Model.Data.Active.EqualizerType == Scope.EqualizerType.TDECQ
                ? Scope.EqualizerType.Linear : Scope.EqualizerType.TDECQ));
        }

        private void buttonToggleDisplayEqualizedWaveform_Click(object sender, EventArgs e)
        {
            UpdateUnlessDisabled(() => Presenter.UpdateDisplayEqualizedWaveform(Scope.ChannelType.ACTIVE, !Presenter.Model.Data.Active.DisplayEqualizedWaveform));
        }

        private void buttonLoadCTLEFile_Click(object sender, EventArgs e)
        {
            if (Presenter.Model.Data.UIDisabled)
            {
                return;
            }
            string fileName = SelectFile("CTLE File", ScopeData.CTLEPath);
            if (fileName != null)
            {
                Presenter.UpdateCTLEFile(fileName);
            }
            UpdateView();
        }

        private void buttonLoadDeEmbeddingFile_Click(object sender, EventArgs e)
        {
            if (Presenter.Model.Data.UIDisabled)
            {
                return;
            }
            string fileName = SelectFile("De-embedding File", ScopeData.DeEmbeddingPath);
            if (fileName != null)
            {
                // The file is loaded into the de-embedding set of the current tab.
                Presenter.UpdateDeEmbeddingFile(fileName, deEmbeddingNumber);
            }
            UpdateView();
        }

        private void buttonDeEmbeddingMode_Click(object sender, EventArgs e)
        {
            UpdateUnlessDisabled(() => Presenter.UpdateDeEmbeddingMode(Presenter.Model.Data[deEmbeddingNumber].DeEmbeddingMode == Scope.DeEmbeddingMode.DeEmbedding
                ? Scope.DeEmbeddingMode.Embedding : Scope.DeEmbeddingMode.DeEmbedding, deEmbeddingNumber));
        }

        private void buttonFlipSParameter_Click(object sender, EventArgs e)
        {
            // Flips the S-parameter setting of the current de-embedding set only.
            UpdateUnlessDisabled(() => Presenter.UpdateFlipSParameter(!Presenter.Model.Data[deEmbeddingNumber].FlipSParameter, deEmbeddingNumber));
        }

        private void buttonPortNumbering_Click(object sender, EventArgs e)
        {
            UpdateUnlessDisabled(() => Presenter.UpdatePortNumbering(Presenter.Model.Data[deEmbeddingNumber].PortNumbering == DeEmbedding.PortNumbering.OneToTwo
                ? DeEmbedding.PortNumbering.OneToThree : DeEmbedding.PortNumbering.OneToTwo, deEmbeddingNumber));
        }

        private void buttonAntialiasingFilter_Click(object sender, EventArgs e)
        {
            // Antialiasing is one model-wide value, not a per-active-channel setting.
            UpdateUnlessDisabled(() => Presenter.UpdateAntialiasingFilter(!Presenter.Model.Data.AntialiasingFilter));
        }

        private void buttonFiberEmulation_Click(object sender, EventArgs e)
        {
            UpdateUnlessDisabled(() => Presenter.UpdateFiberEmulationFilterEnable(Scope.ChannelType.ACTIVE, !Presenter.Model.Data.Active.FiberEmulationFilterEnable));
        }

        private void textBoxFiberEmulationFilter_Click(object sender, EventArgs e)
        {
            // Bandwidth in GHz, with one decimal, from 0.1 to 100.0.
            ShowEditWindow(EditItem.FiberEmulationFilterRate, "Filter Bandwidth [GHz]", Presenter.Model.Data.Active.FiberEmulationFilterRate, 0.1, 100.0, 1);
        }

        private void textBoxTapCount_MouseClick(object sender, MouseEventArgs e)
        {
            // The upper limit is the number of TapIndex members, so the count cannot exceed the
            // taps the tap indexer can address.
            ShowEditWindow(EditItem.EqualizerTapCount, "Tap Count", Presenter.Model.Data.Active.EqualizerTapCount, 1, Enum.GetValues(typeof(Scope.TapIndex)).Length, 0);
        }

        private void textBoxTapCount_KeyPress(object sender, KeyPressEventArgs e)
        {
            textBoxTapCount_MouseClick(sender, null);
        }

        private void textBoxPrecursors_MouseClick(object sender, MouseEventArgs e)
        {
            // Precursors range from 0 to one less than the current tap count; with 7 taps the
            // limit is 6.
            ShowEditWindow(EditItem.NumberOfPrecursors, "Number of Precursors", Presenter.Model.Data.Active.NumberOfPrecursors, 0,
                Presenter.Model.Data.Active.EqualizerTapCount - 1, 0);
        }

        private void textBoxPrecursors_KeyPress(object sender, KeyPressEventArgs e)
        {
            textBoxPrecursors_MouseClick(sender, null);
        }

        private void buttonEqualizerTapCalculateSetting_Click(object sender, EventArgs e)
        {
            UpdateUnlessDisabled(() => Presenter.UpdateTapCalculateSetting(Scope.ChannelType.ACTIVE, Presenter.Model.Data.Active.TapCalculateSetting == Scope.TapCalculateSetting.Auto
                ? Scope.TapCalculateSetting.Fast : Scope.TapCalculateSetting.Auto));
        }

        private void buttonEqualizerTapCalculate_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                // Starts the tap calculation without waiting for it to finish; the handler returns
                // at once and does no refresh.
                Presenter.RunCalculateEqualizerTap(Scope.ChannelType.ACTIVE, Scope.TaskWaitType.NoneWait);
            }
        }

        private void textBoxTapEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                // Marking Enter as handled keeps the text box from processing the key; Enter then
                // applies the taps the same way leaving the box does.
                e.Handled = true;
                textBoxTapEdit_Leave(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Give the comma separated taps typed in the tap box to the presenter.
        /// </summary>
        private void textBoxTapEdit_Leave(object sender, EventArgs e)
        {
            var channel = Presenter.Model.Data.InnerActiveChannel;
            // Values are split at commas and parsed in invariant culture, matching the format
            // UpdateView writes.
            string[] values = textBoxTapEdit.Text.Split(',');
            // Only the first EqualizerTapCount entries are used; extra entries are ignored and
            // missing ones leave their taps unchanged.
            for (int i = 0; i < values.Length && i < Presenter.Model.Data.Active.EqualizerTapCount; i++)
            {
                double value;
                // Unparsable entries are skipped, and values equal to the stored tap are not sent.
                // With 3 taps and the text "0.1, x ,0.3", taps 0 and 2 are updated only if they
                // differ, and tap 1 keeps its value.
                if (double.TryParse(values[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value != Presenter.Model.Data.Active.EqualizerTap[(Scope.TapIndex)i])
                {
                    Presenter.UpdateEqualizerTap(channel, (Scope.TapIndex)i, value);
                }
            }
            // Once the box no longer has focus, the refresh rewrites it with the model's taps, so
            // skipped entries show their stored values again; after Enter the box still has focus
            // and keeps the typed text.
            UpdateView();
        }

        private void labelEqualizerNoGuide_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(Brushes.DarkGray, 2.0f))
            {
                // The frame is inset by one pixel so the 2-pixel pen stays inside the label.
                e.Graphics.DrawRectangle(pen, 1, 1, labelEqualizerNoGuide.Width - 2, labelEqualizerNoGuide.Height - 2);
            }
        }

        private void panelReferenceEqualizer_Paint(object sender, PaintEventArgs e)
        {
            DrawHeadLine(e.Graphics, labelReferenceEqualizer, panelReferenceEqualizer.Width);
        }
        #endregion

        #region Amplitude/Time item selection
        private void buttonToggleAmpTimeDisplayResult_Click(object sender, EventArgs e)
        {
            UpdateUnlessDisabled(() => Presenter.UpdateAmplitudeTimeDisplayResult(!Presenter.Model.Data.AmplitudeTimeDisplayResult));
        }

        private void buttonSetupAmpTimeNRZ_Click(object sender, EventArgs e)
        {
            // Opens the NRZ amplitude/time setup dialog through the parent result form.
            myParent.OpenSettingDialog(Presenter.MeasureSetupAmplitudeTimeDialog);
        }

        private void buttonSetupAmpTimePAM4_Click(object sender, EventArgs e)
        {
            myParent.OpenSettingDialog(Presenter.MeasureSetupPAM4Dialog);
        }

        private void buttonSetupJitter_Click(object sender, EventArgs e)
        {
            myParent.OpenSettingDialog(Presenter.MeasureSetupJitterDialog);
        }

        private void buttonItemType_Click(object sender, EventArgs e)
        {
            // Changing the item type restarts at the first page with no selection before the lists
            // are rebuilt.
            itemSignalType = itemSignalType == Scope.SignalType.NRZ ? Scope.SignalType.PAM4 : Scope.SignalType.NRZ;
            itemPage = 0;
            selectedItemRow = -1;
            GetValues();
        }

        private void buttonPage_Click(object sender, EventArgs e)
        {
            // The page is advanced without a bound here; GetValues wraps it back to 0 past the
            // last page.
            itemPage++;
            selectedItemRow = -1;
            GetValues();
        }

        private void buttonAddItem_Click(object sender, EventArgs e)
        {
            // Add and Delete need a selected row. The item type comes from the headline row's Tag,
            // and the plain or equalized state from the list pressed last.
            if (selectedItemRow >= 0 && !Presenter.Model.Data.UIDisabled)
            {
                AddItem((Scope.MeasurementItemType)listViewHeadline.Items[selectedItemRow].Tag, selectedItemEqualized);
            }
            // The lists are rebuilt after the change so the measured fill of each cell is
            // repainted.
            GetValues();
        }

        private void buttonDeleteItem_Click(object sender, EventArgs e)
        {
            if (selectedItemRow >= 0 && !Presenter.Model.Data.UIDisabled)
            {
                DeleteItem((Scope.MeasurementItemType)listViewHeadline.Items[selectedItemRow].Tag, selectedItemEqualized);
            }
            GetValues();
        }

        private void buttonAllAddSelectItems_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                // Marked cells of the Base list add plain items and those of the EQ list add
                // equalized items; AddItem skips items already present.
                foreach (var list in new[] { listViewBase, listViewEqualized })
                {
                    var equalized = list == listViewEqualized ? Scope.ReferenceEqualizer.On : Scope.ReferenceEqualizer.Off;
                    // ToList copies the marked entries into a separate list before any item is
                    // added.
                    foreach (ListViewItem item in list.Items.Cast<ListViewItem>().Where(i => i.Checked).ToList())
                    {
                        AddItem((Scope.MeasurementItemType)item.Tag, equalized);
                    }
                }
            }
            GetValues();
        }

        private void buttonAllDeleteItem_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                // Deletes the items of every channel, whereas the next handler deletes only the
                // active channel's items.
                Presenter.UpdateAllDeleteMeasureItems();
            }
            GetValues();
        }

        private void buttonAllDeleteChannelItem_Click(object sender, EventArgs e)
        {
            if (!Presenter.Model.Data.UIDisabled)
            {
                Presenter.UpdateAllDeleteChannelMeasureItems(Presenter.Model.Data.InnerActiveChannel);
            }
            GetValues();
        }

        private void listViewItem_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // SelectItemRow sets Selected itself, which raises this event again; checking against
            // the stored row stops that from recursing.
            if (e.IsSelected && e.ItemIndex != selectedItemRow)
            {
                SelectItemRow(e.ItemIndex);
            }
        }

        /// <summary>
        /// Repaints only the changed row so its check mark appears or disappears.
        /// </summary>
        private void listViewCh_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ((ListView)sender).Invalidate(e.Item.Bounds);
        }

        private void listViewCh_MouseDown(object sender, MouseEventArgs e)
        {
            // GetItemAt returns null outside any row, which gives -1 and clears the selection.
            var item = ((ListView)sender).GetItemAt(e.X, e.Y);
            pressedItemRow = item != null ? item.Index : -1;
            // The list that was pressed decides whether Add and Delete act on the equalized item.
            selectedItemEqualized = sender == listViewEqualized ? Scope.ReferenceEqualizer.On : Scope.ReferenceEqualizer.Off;
            SelectItemRow(pressedItemRow);
        }

        private void listViewCh_MouseMove(object sender, MouseEventArgs e)
        {
            // Drag selection runs only while a press that started on a row is held.
            if (pressedItemRow < 0)
            {
                return;
            }
            var item = ((ListView)sender).GetItemAt(e.X, e.Y);
            if (item != null && item.Index != selectedItemRow)
            {
                SelectItemRow(item.Index);
            }
        }

        /// <summary>
        /// A tap on a Base / EQ cell marks (or unmarks) the item for "All Add Select Items".
        /// </summary>
        private void listViewCh_MouseUp(object sender, MouseEventArgs e)
        {
            var item = ((ListView)sender).GetItemAt(e.X, e.Y);
            // A check toggles only when the button is released on the row where it was pressed;
            // dragging to another row selects it without marking.
            if (item != null && item.Index == pressedItemRow)
            {
                item.Checked = !item.Checked;
            }
            // Ends the press, so later mouse moves no longer select rows.
            pressedItemRow = -1;
        }

        /// <summary>
        /// Base / EQ cell: a check mark when marked, filled when the item is measured on the active channel.
        /// </summary>
        private void listViewCh_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // The fill uses the highlight colour for the selected row, light sky blue when the
            // item is already measured on the active channel in this list's equalized state, and
            // white otherwise.
            var equalized = sender == listViewEqualized ? Scope.ReferenceEqualizer.On : Scope.ReferenceEqualizer.Off;
            bool measured = FindItem((Scope.MeasurementItemType)e.Item.Tag, equalized) != null;
            Color back = e.Item.Index == selectedItemRow ? SystemColors.Highlight : measured ? Color.LightSkyBlue : Color.White;
            using (var brush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            if (e.Item.Checked)
            {
                // A marked cell gets a centred check mark character drawn over its fill.
                TextRenderer.DrawText(e.Graphics, "\u2714", e.Item.Font, e.Bounds, Color.Black,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
        #endregion

        /// <summary>
        /// Let the user choose a file of a folder; null when cancelled.
        /// </summary>
        private string SelectFile(string title, string folder)
        {
            // FileDialog stays set while the dialog is shown, so other code can reach it, and is
            // reset to null before the using block disposes the dialog.
            using (FileDialog = new FileSelectDialog(title, folder))
            {
                // Returns the chosen file name on OK and null otherwise.
                string fileName = FileDialog.ShowDialog(this) == DialogResult.OK ? FileDialog.FileName : null;
                FileDialog = null;
                return fileName;
            }
        }
        #endregion

        #region Controls (laid out in MeasureDialogForm.Designer.cs)
        private BertWaveTabButton buttonMaskTestTab;
        private BertWaveTabButton buttonEqualizerTab;
        private BertWaveTabButton buttonAmplitudeTimeTab;
        private System.Windows.Forms.Label label1;
        private NoClipChildrentPanel panelEqualizerTop;
        private System.Windows.Forms.Label labelEqualizerNoGuide;
        private BertWaveToggleButton buttonReferenceEqualizerEnabled;
        private System.Windows.Forms.Label labelEqualizerTypeCTLE;
        private System.Windows.Forms.PictureBox pictEqualizerType;
        private System.Windows.Forms.Label labelEqualizerTypeDeEmbedding;
        private BertWaveButton buttonEqualizerType;
        private BertWaveToggleButton buttonDeEmbeddingEnabled;
        private BertWaveToggleButton buttonCTLEEnabled;
        private BertWaveRadioLineButton buttonRadioEqualizerSelect3;
        private BertWaveRadioLineButton buttonRadioEqualizerSelect2;
        private BertWaveRadioLineButton buttonRadioEqualizerSelect1;
        private System.Windows.Forms.Label labelEqualizerEnable;
        private System.Windows.Forms.Label labelEqualizerType;
        private System.Windows.Forms.Label labelEqualizerSelect;
        private System.Windows.Forms.Label labelEqualizerSetup;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.PictureBox pictDisplayEqualizerWaveform;
        private BertWaveButton buttonTDECQActiveChannel;
        private BertWavePanelToggleButton buttonToggleDisplayEqualizedWaveform;
        private System.Windows.Forms.Label labelDisplayEqualizerWaveform;
        private NoClipChildrentPanel panelCTLEEqualizer;
        private System.Windows.Forms.Label labelCTLEEqualizer;
        private BertWaveSelectButton buttonLoadCTLEFile;
        private System.Windows.Forms.Label labelFile;
        private NoClipChildrentPanel panelDeEmbeddingEqualizer;
        private NoClipChildrentPanel panelDeEmbeddingSelect;
        private System.Windows.Forms.PictureBox pictureBoxPortImage;
        private System.Windows.Forms.Label labelPortImage;
        private BertWavePanelToggleButton buttonFlipSParameter;
        private System.Windows.Forms.Label labelFlipSParameter;
        private BertWavePanelToggleButton buttonPortNumbering;
        private System.Windows.Forms.Label labelPortNumbering;
        private BertWaveSelectButton buttonLoadDeEmbeddingFile;
        private BertWaveSelectButton buttonDeEmbeddingMode;
        private System.Windows.Forms.Label labelDeEmbeddingMode;
        private System.Windows.Forms.Label labelDeEmbeddingFile;
        private BertWavePanelToggleButton buttonAntialiasingFilter;
        private System.Windows.Forms.Label labelAntialiasingFilter;
        private BertWaveTabButton buttonDeEmbeddingNo1_1Tab;
        private BertWaveTabButton buttonDeEmbeddingNo1_3Tab;
        private System.Windows.Forms.Label labelDeEmbeddingEqualizer;
        private BertWaveTabButton buttonDeEmbeddingNo1_2Tab;
        private NoClipChildrentPanel panelReferenceEqualizer;
        private System.Windows.Forms.Label labelFiberEmulationFilterRate;
        private BertWavePanelToggleButton buttonFiberEmulation;
        private System.Windows.Forms.Label labelFiberEmulationFilter;
        private System.Windows.Forms.PictureBox pictFiberEmulationFilter;
        private BertWaveTextBox textBoxFiberEmulationFilter;
        private System.Windows.Forms.Label labelReferenceEqualizer;
        private System.Windows.Forms.Label labelTaps;
        private TapEditTextBox textBoxTapEdit;
        private BertWavePanelButton buttonEqualizerTapCalculate;
        private System.Windows.Forms.Label labelEqualizerTap;
        private BertWaveTextBox textBoxTapCount;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Label labelEqualizerTapStatus;
        private System.Windows.Forms.Label labelEqualizerCalculateSetting;
        private BertWaveSelectButton buttonEqualizerTapCalculateSetting;
        private System.Windows.Forms.Label labelTapCount;
        private BertWaveTextBox textBoxPrecursors;
        private System.Windows.Forms.PictureBox pictPrecursors;
        private System.Windows.Forms.Label labelPrecursors;
        private System.Windows.Forms.PictureBox pictTapCount;
        private System.Windows.Forms.PictureBox pictOptimization;
        private System.Windows.Forms.PictureBox pictEqualizerTap;
        private NoClipChildrentPanel panelMaskTest;
        private NoClipChildrentPanel panelMaskAlignScaling;
        private BertWavePanelButton buttonMaskAlignMarkerCenter;
        private BertWavePanelToggleButton buttonMaskAlignMarkersOnOff;
        private BertWaveTextBox textBoxMaskScalingX1;
        private BertWaveTextBox textBoxMaskScalingXDelta;
        private BertWaveTextBox textBoxMaskScalingY1;
        private BertWaveTextBox textBoxMaskScalingYDelta;
        private dXYLabel labeldY;
        private dXYLabel labeldX;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label labelY1;
        private System.Windows.Forms.Label labelX1;
        private System.Windows.Forms.Label labelMaskScalingY2Unit;
        private System.Windows.Forms.Label labelMaskScalingY1Unit;
        private System.Windows.Forms.Label labelMaskScalingX2Unit;
        private System.Windows.Forms.Label labelMaskScalingX1Unit;
        private NoClipChildrentPanel panelMaskHitCount;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label32;
        private BertWaveTextBox textBoxHitCount;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictMaskMarginTestRun;
        private NoClipChildrentPanel panelMaskHitRatio;
        private BertWavePanelButton buttonHitRatio;
        private System.Windows.Forms.Label labelHitRatio;
        private System.Windows.Forms.Label labelHitRatioX;
        private BertWaveTextBox textBoxHitRatio;
        private System.Windows.Forms.PictureBox pictMaskMargin;
        private System.Windows.Forms.PictureBox pictMaskTestOnOff;
        private BertWaveButton buttonMaskTestActiveChannel;
        private System.Windows.Forms.Label labelMaskChannel;
        private BertWavePanelToggleButton buttonMaskAreaRestriction;
        private BertWaveTextBox textBoxMaskAreaRestrictionAngle;
        private BertWaveTextBox textBoxMaskAreaRestrictionWidth;
        private System.Windows.Forms.Label labelMaskAreaRestrictionAngleUnits;
        private System.Windows.Forms.Label labelMaskAreaRestrictionWidthUnits;
        private System.Windows.Forms.Label labelMaskAreaRestrictionWidth;
        private System.Windows.Forms.Label labelMaskAreaRestrictionAngle;
        private System.Windows.Forms.Label label11;
        private BertWaveSelectButton buttonMaskMarginTestType;
        private System.Windows.Forms.Label label31;
        private BertWaveSelectButton buttonEyeMaskSelect;
        private BertWavePanelButton buttonMaskMarginTest;
        private BertWaveSelectButton buttonMaskTestMethod;
        private BertWaveTextBox textBoxMaskMargin;
        private BertWaveSelectButton buttonMaskAlignMethod;
        private BertWavePanelButton buttonMaskUpdate;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label5;
        private BertWavePanelToggleButton buttonToggleMaskChannel;
        private NoClipChildrentPanel panelItemSelection;
        private BertWavePanelButton buttonPage;
        private System.Windows.Forms.Label labelEQ;
        private System.Windows.Forms.Label labelBase;
        private System.Windows.Forms.ListView listViewEqualized;
        private System.Windows.Forms.Label labelItem;
        private BertWavePanelButton buttonAllAddSelectItems;
        private BertWaveButton buttonAmpTimeActiveChannel;
        private BertWavePanelButton buttonAllDeleteChannelItem;
        private BertWavePanelButton buttonSignalType;
        private BertWaveSelectButton buttonSetupJitter;
        private BertWaveSelectButton buttonSetupAmpTimePAM4;
        private BertWavePanelToggleButton buttonToggleAmpTimeDisplayResult;
        private System.Windows.Forms.Label labelAmpTimeDisplayResult;
        private BertWaveSelectButton buttonSetupAmpTimeNRZ;
        private System.Windows.Forms.Label labelSetup;
        private BertWavePanelButton buttonPresetItem;
        private BertWavePanelButton buttonDelteItem;
        private BertWavePanelButton buttonAddItem;
        private BertWavePanelButton buttonAllDelteItem;
        private System.Windows.Forms.ListView listViewBase;
        private System.Windows.Forms.ListView listViewHeadline;
        private System.Windows.Forms.Label labelItemSelection;
        #endregion
    }
}
