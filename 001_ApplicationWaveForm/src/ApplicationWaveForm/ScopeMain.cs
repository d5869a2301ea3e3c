/**
 * @file ScopeMain.cs
 * @brief ScopeMainControl のユーザインターフェイス部分です。
 */
using ApplicationWaveForm;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ApplicationWaveForm {
	/**
	 * @brief ScopePresenter の ユーザーインターフェイス部分です。
	 */
	partial class ScopePresenter {
		///<summary>
		/// マスク位置合わせ時のカーソルYDeltaPixelの値を更新します。
		/// </summary>
		///<param name="value">
		/// マスク位置合わせ時のカーソルY<br/>
		/// 単位はピクセルです。<br/>
		/// </param>
		///<returns>エラーコード</returns>
		///<seealso cref="Scope.MaskAlignmentParameters"/>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public ScopeError UpdateMaskAlignmentMarkerYDeltaPixel(int value) {
			// result starts as NoChange and becomes None only inside the lock when the stored
			// value really differs. Sending the current value again therefore returns NoChange,
			// and the re-measurement and dialog refresh below are skipped.
			ScopeError result = ScopeError.NoChange;

			// The compare-and-set runs under Model.Data.MeasurementLock, as in the other mask and
			// histogram setters here. The lambda only writes the captured result, so that variable
			// is read after ExecuteActionWithLock returns.
			ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock,	() => {
				if (this.Model.Data.MaskAlignmentMarkerYDeltaPixel != value) {
					this.Model.Data.MaskAlignmentMarkerYDeltaPixel = value;
					// The Y delta is one shared value in Model.Data, so each channel in
					// Scope.ChannelArray is flagged to recompute its mask position, not just the
					// active one.
					foreach (Scope.Channel channel in Scope.ChannelArray) {
						this.Model[channel].SetMaskPositionUpdateRequest();
					}
					this.Model.SetRedrawGNDBitmapRequest();
					result = ScopeError.None;
				}
			});

			if (result.IsSuccess()) {
				// Re-measurement of all channels and the dialog refresh run after the lock block
				// has returned, and only on success.
				this.DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);

				this.MeasureDialog.GetValuesMaskAlignMarkers();
			}

			return result;
		}

		///<summary>
		/// マスク位置合わせ時のカーソルYDeltaの値を更新します。(実数対応) <br/>
		/// 入力値に最も近いピクセル位置に変換して設定します。 <br/>
		///</summary>
		///<param name="channel">位置を変更するチャンネル</param>
		///<param name="value">マスク位置合わせ時のカーソルY</param>
		///<returns>エラーコード</returns>
		///<seealso cref="Scope.MaskAlignmentParameters"/>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public ScopeError UpdateMaskAlignmentMarkerYDelta(Scope.Channel channel, double value) {
			// The double input is snapped to the nearer of two whole pixels. For example, with
			// Height 500 and yRange 1000, multiple is 0.5 and value 3 gives y1 = 1 (back to 2.0).
			// 2.0 is not above 3, so adjustment is 2 (back to 4.0). The distances tie at 1 and the
			// strict < picks adjustment.
			double yRange = this.Model[channel].YRange;
			double multiple = Scope.SamplingDataSize.Height / yRange; //yRange[mV] * multiple = Height[pixel]
			// The (int) cast truncates toward zero. For negative input, y1 is then at or above the
			// exact pixel, so valuePixel > value and the candidate goes one pixel down. For
			// example, -3 gives y1 = -1 and adjustment -2.
			int y1 = (int)(value * multiple); //pixel座標(数値入力値からpixel座標へ変換)
			double valuePixel = (double)y1 / multiple; //y1からmV, nsに逆変換
			int adjustment = valuePixel > value ? y1 - 1 : y1 + 1; //数値入力値に近づける値[pixel]
			double adjustmentValuePixel = (double)adjustment / multiple; //adjustmentからmV, nsに逆変換
			// Ties go to adjustment, because only a strictly smaller distance keeps y1. Either
			// way, the result and NoChange behaviour come from
			// UpdateMaskAlignmentMarkerYDeltaPixel.
			return Math.Abs(valuePixel - value) < Math.Abs(adjustmentValuePixel - value) ?
				 UpdateMaskAlignmentMarkerYDeltaPixel(y1) : UpdateMaskAlignmentMarkerYDeltaPixel(adjustment);
		}

		///<summary>
		/// マスク位置合わせ時のカーソルX1Pixelの値を更新します。 <br/>
		/// 表示倍率で補正するため拡大表示時に使用。 <br/>
		///  value     : 変更するマスク位置合わせ時のカーソルX1Pixelの値 <br/>
		///</summary>
		///<param name="value">マスク位置合わせ時のカーソルX</param>
		///<returns>エラーコード</returns>
		///<seealso cref="Scope.MaskAlignmentParameters"/>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public ScopeError UpdateOperateMaskAlignmentMarkerX1Pixel(int value) {
			// The on-screen pixel is divided by the display zoom and truncated to an unzoomed
			// pixel before being stored. For example, zoom 2.0 and value 301 give 150.
			int v = (int)((double)value / Model.Data.PictBoxZoomValue);
			return UpdateMaskAlignmentMarkerX1Pixel(v);
		}

		///<summary>
		/// マスク位置合わせ時のカーソルXDelta[pixel]の値を更新します。 <br/>
		/// 表示倍率で補正するため拡大表示時に使用。 <br/>
		/// </summary>
		///<param name="value">マスク位置合わせ時のカーソルXDeltaPixel</param>
		///<returns>エラーコード</returns>
		///<seealso cref="Scope.MaskAlignmentParameters"/>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public ScopeError UpdateOperateMaskAlignmentMarkerXDeltaPixel(int value) {
			// Same zoom correction as the X1 variant: the value is divided by PictBoxZoomValue,
			// truncated, then passed to the unzoomed setter.
			int v = (int)((double)value / Model.Data.PictBoxZoomValue);
			return UpdateMaskAlignmentMarkerXDeltaPixel(v);
		}

		///<summary>
		/// マスク位置合わせ時のカーソルY1Pixelの値を更新します。 <br/>
		/// 表示倍率で補正するため拡大表示時に使用。 <br/>
		///  value     : 変更するマスク位置合わせ時のカーソルY1Pixelの値 <br/>
		///</summary>
		///<param name="value">マスク位置合わせ時のカーソルY</param>
		///<returns>エラーコード</returns>
		///<seealso cref="Scope.MaskAlignmentParameters"/>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public ScopeError UpdateOperateMaskAlignmentMarkerY1Pixel(int value) {
			// Same zoom correction: the screen Y is divided by PictBoxZoomValue and truncated
			// toward zero.
			int v = (int)((double)value / Model.Data.PictBoxZoomValue);
			return UpdateMaskAlignmentMarkerY1Pixel(v);
		}

		///<summary>
		/// マスク位置合わせ時のカーソルYDeltaPixelの値を更新します。 <br/>
		/// 表示倍率で補正するため拡大表示時に使用。 <br/>
		///  value     : 変更するマスク位置合わせ時のカーソルYDeltaPixelの値 <br/>
		///</summary>
		///<param name="value">マスク位置合わせ時のカーソルY</param>
		///<returns>エラーコード</returns>
		///<seealso cref="Scope.MaskAlignmentParameters"/>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public ScopeError UpdateOperateMaskAlignmentMarkerYDeltaPixel(int value) {
			// Here the zoom-corrected value reaches UpdateMaskAlignmentMarkerYDeltaPixel above, so
			// its NoChange check applies after truncation. Two screen values that truncate to the
			// same pixel therefore give NoChange.
			int v = (int)((double)value / Model.Data.PictBoxZoomValue);
			return UpdateMaskAlignmentMarkerYDeltaPixel(v);
		}

		///<summary>
		/// マスク領域制限機能の使用状態を変更します。<br/>
		/// enabled : 変更する使用状態<br/>
		///</summary>
		///<param name="enabled">
		/// マスク領域制限機能の使用状態<br/>
		/// true  : 使用する<br/>
		/// false : 使用しない<br/>
		/// </param>
		///<returns>エラーコード</returns>
		///<seealso cref="Scope.MaskAlignmentParameters"/>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public ScopeError UpdateMaskAreaRestrictionEnabled(bool enabled) {
			// Same NoChange/None pattern as the YDelta setter. Only the GND bitmap redraw is
			// requested, with no per-channel mask position update.
			ScopeError result = ScopeError.NoChange;

			ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock, () => {
				if (Model.Data.MaskAreaRestrictionEnabled != enabled) {
					Model.Data.MaskAreaRestrictionEnabled = enabled;
					Model.SetRedrawGNDBitmapRequest();
					result = ScopeError.None;
				}
			});

			if (result.IsSuccess()) {
				DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
				MeasureDialog.UpdateView();
				// Unlike the angle and width setters, a change of the enabled state also refreshes
				// the mask test controls on the main view.
				ScopeMainView.ChangeMaskTestControlValues();
			}

			return result;
		}

		///<summary>
		/// マスク領域制限機能の時間軸の角度を変更します。<br/>
		/// value : 変更する角度 [deg] <br/>
		///</summary>
		///<param name="value">
		/// マスク領域制限機能の時間軸の角度 [deg] <br/>
		/// -90～+90 <br/>
		/// 値が不正な時はScopeError.ArgumentOutOfRangeを返します。<br/>
		/// </param>
		///<returns>エラーコード</returns>
		///<seealso cref="Scope.MaskAlignmentParameters"/>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public ScopeError UpdateMaskAreaRestrictionAngle(int value) {
			// The range -90..90 is inclusive. An out-of-range value returns ArgumentOutOfRange
			// before the lock is taken, so the model stays untouched.
			if (value < -90 ||
				value > 90) {
				return ScopeError.ArgumentOutOfRange;
			}

			ScopeError result = ScopeError.NoChange;

			// The angle is compared as an int, so an unchanged value returns NoChange and skips
			// re-measurement.
			ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock, () => {
				if (Model.Data.MaskAreaRestrictionAngle != value) {
					Model.Data.MaskAreaRestrictionAngle = value;
					Model.SetRedrawGNDBitmapRequest();
					result = ScopeError.None;
				}
			});

			if (result.IsSuccess()) {
				DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
				MeasureDialog.UpdateView();
			}

			return result;
		}

		///<summary>
		/// マスク領域制限機能の時間軸の[ui]を変更します。<br/>
		///  value    : 変更する[ui]　単位は[ui]　<br/>
		/// <br/>
		///</summary>
		///<param name="value">マスク領域制限機能の時間軸の[ui] (0.01～1)</param>
		///<returns>エラーコード</returns>
		///<seealso cref="Scope.MaskAlignmentParameters"/>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public ScopeError UpdateMaskAreaRestrictionWidth(double value) {
			// The range 0.01..1.0 is inclusive on both ends. Rejected values leave the model
			// unchanged.
			if (value < 0.01 ||
				value > 1.0) {
				return ScopeError.ArgumentOutOfRange;
			}

			ScopeError result = ScopeError.NoChange;

			ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock, () => {
				// This is an exact double comparison, so any value differing in the last bit
				// counts as a change and triggers re-measurement.
				if (Model.Data.MaskAreaRestrictionWidth != value) {
					Model.Data.MaskAreaRestrictionWidth = value;
					Model.SetRedrawGNDBitmapRequest();
					result = ScopeError.None;
				}
			});

			if (result.IsSuccess()) {
				DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);
				MeasureDialog.UpdateView();
			}

			return result;
		}

		///<summary>
		/// 現在のマスクで測定を開始させます。<br/>
		/// マスクの位置情報を無効にします。<br/>
		///</summary>
		///<seealso cref="Scope.MaskAlignmentParameters"/>
		///<seealso cref="RenderingCalcs.MaskTestCalcs"/>
		///<returns>エラーコード</returns>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public ScopeError UpdateCurrentMeasurementMask() {
			// Only the UserDefined alignment type allows this. Any other type returns
			// SettingConflict without touching state.
			if (Model.Data.MaskAlignmentType != Scope.MaskAlignmentType.UserDefined) {
				return ScopeError.SettingConflict;
			}

			// For every channel, the stored mask position is cleared and an update is requested,
			// so the next measurement places the mask again instead of reusing the old position.
			ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock, () => {
				foreach (Scope.Channel channel in Scope.ChannelArray) {
					Model.Result[channel].MaskTestCalcs.MaskPositionClear();
					Model[channel].SetMaskPositionUpdateRequest();
				}
				Model.SetRedrawGNDBitmapRequest();
			});

			// There is no change check, so this always re-measures all channels and returns None
			// once the type check has passed.
			DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);

			return ScopeError.None;
		}

		///<summary>
		/// ヒストグラムの測定軸を変更します。
		///</summary>
		///<param name="value">
		/// ヒストグラムの測定軸
		///</param>
		///<seealso cref="Scope.HistogramParameters"/>
		public void UpdateHistogramAxis(Scope.HistogramAxis value) {
			// The axis is written unconditionally, and the main view's unit label is updated while
			// MeasurementLock is still held.
			ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock, () => {
				Model.Data.HistogramAxis = value;
				ScopeMainView.UpdateHistogramAxisUnit();
			});

			// Only the active channel is re-measured for histogram changes, unlike the mask
			// setters, which re-measure all channels.
			DoMeasurementRequestWithWaitRemote(Model.Active.Channel.ToChannels());

			HistogramDialog.GetValues();
		}

		///<summary>
		/// ヒストグラムの判定エリア1のX軸左端の値を更新します。<br/>
		///</summary>
		///<param name="value">
		/// 変更するヒストグラムの判定エリア1のX軸左端の値<br/>
		/// 単位はUI<br/>
		///</param>
		///<seealso cref="Scope.HistogramParameters"/>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public void UpdateHistogramX1UI(double value) {
			// Validation and change detection happen in Model.UpdateHistogramX1UI. The presenter
			// only re-measures the active channel and refreshes the dialog when that call reports
			// success.
			if (Model.UpdateHistogramX1UI(value).IsSuccess()) {
				DoMeasurementRequestWithWaitRemote(Model.Active.Channel.ToChannels());
				HistogramDialog.GetValues();
			}
		}

		///<summary>
		/// ヒストグラムの判定エリア1のX軸右端の値を更新します。<br/>
		///</summary>
		///<param name="value">
		/// 変更するヒストグラムの判定エリア1のX軸右端の値<br/>
		/// 単位はUI<br/>
		///</param>
		///<seealso cref="Scope.HistogramParameters"/>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public void UpdateHistogramX2UI(double value) {
			// Same pattern as X1UI: the model decides, and the presenter re-measures the active
			// channel only on success.
			if (Model.UpdateHistogramX2UI(value).IsSuccess()) {
				DoMeasurementRequestWithWaitRemote(Model.Active.Channel.ToChannels());
				HistogramDialog.GetValues();
			}
		}

		///<summary>
		/// ヒストグラムの判定エリア1のY軸上端の値を更新します。<br/>
		///</summary>
		///<param name="value">
		/// 変更するヒストグラムの判定エリア1のY軸上端の値<br/>
		///</param>
		///<seealso cref="Scope.HistogramParameters"/>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public void UpdateHistogramY1(double value) {
			// Same success-gated pattern for the upper Y edge.
			if (Model.UpdateHistogramY1(value).IsSuccess()) {
				DoMeasurementRequestWithWaitRemote(Model.Active.Channel.ToChannels());
				HistogramDialog.GetValues();
			}
		}

		///<summary>
		/// ヒストグラムの判定エリア1のY軸下端の値を更新します。<br/>
		///</summary>
		///<param name="value">
		/// 変更するヒストグラムの判定エリア1のY軸下端の値<br/>
		///</param>
		///<seealso cref="Scope.HistogramParameters"/>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public void UpdateHistogramY2(double value) {
			// Same success-gated pattern for the lower Y edge.
			if (Model.UpdateHistogramY2(value).IsSuccess()) {
				DoMeasurementRequestWithWaitRemote(Model.Active.Channel.ToChannels());
				HistogramDialog.GetValues();
			}
		}

		///<summary>
		/// ヒストグラムの判定エリア1の波形中央値を更新します。<br/>
		///</summary>
		///<seealso cref="Scope.HistogramParameters"/>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public void UpdateHistogramCenter() {
			// The model computes the new centre itself; nothing is passed in. A failure or
			// NoChange skips re-measurement.
			if (Model.UpdateHistogramCenter().IsSuccess()) {
				DoMeasurementRequestWithWaitRemote(Model.Active.Channel.ToChannels());
				HistogramDialog.GetValues();
			}
		}

		///<summary>
		/// ヒストグラムの判定エリア1の左端座標を[pixel]更新します。
		///</summary>
		///<param name="value">変更するヒストグラムの判定エリア1の左端座標[pixel]。</param>
		///<seealso cref="Scope.HistogramParameters"/>
		public void UpdateHistogramX1Pixel(int value) {
			// The pixel setters have no range or change check here. The value is stored under the
			// lock and the active channel is always re-measured.
			ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock, () => {
				Model.Data.HistogramX1Pixel = value;
			});

			DoMeasurementRequestWithWaitRemote(Model.Active.Channel.ToChannels());

			HistogramDialog.GetValues();
		}

		///<summary>
		/// ヒストグラムの判定エリア1の右端座標を[pixel]更新します。
		///</summary>
		///<param name="value">変更するヒストグラムの判定エリア1の右端座標[pixel]。</param>
		///<seealso cref="Scope.HistogramParameters"/>
		public void UpdateHistogramX2Pixel(int value) {
			// Unconditional store and re-measure, like UpdateHistogramX1Pixel.
			ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock, () => {
				Model.Data.HistogramX2Pixel = value;
			});

			DoMeasurementRequestWithWaitRemote(Model.Active.Channel.ToChannels());

			HistogramDialog.GetValues();
		}

		///<summary>
		/// ヒストグラムの判定エリア1の上端座標を[pixel]更新します。
		///</summary>
		///<param name="value">変更するヒストグラムの判定エリア1の上端座標[pixel]。</param>
		///<seealso cref="Scope.HistogramParameters"/>
		public void UpdateHistogramY1Pixel(int value) {
			// Unconditional store and re-measure, like UpdateHistogramX1Pixel.
			ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock, () => {
				Model.Data.HistogramY1Pixel = value;
			});

			DoMeasurementRequestWithWaitRemote(Model.Active.Channel.ToChannels());

			HistogramDialog.GetValues();
		}

		///<summary>
		/// ヒストグラムの判定エリア1の下端座標[pixel]を更新します。
		///</summary>
		///<param name="value">変更するヒストグラムの判定エリア1の下端座標[pixel]。</param>
		///<seealso cref="Scope.HistogramParameters"/>
		public void UpdateHistogramY2Pixel(int value) {
			// Unconditional store and re-measure, like UpdateHistogramX1Pixel.
			ScopeUtility.ExecuteActionWithLock(Model.Data.MeasurementLock, () => {
				Model.Data.HistogramY2Pixel = value;
			});

			DoMeasurementRequestWithWaitRemote(Model.Active.Channel.ToChannels());

			HistogramDialog.GetValues();
		}

		///<summary>
		/// ヒストグラムの判定エリア1左上座標X1Pixelの値を更新します。
		///  value     : 変更するヒストグラムの判定エリア1左上座標X1Pixelの値<br/>
		///</summary>
		///<param name="value">ヒストグラムの判定エリア1左上座標X1Pixel</param>
		///<seealso cref="Scope.HistogramParameters"/>
		public void UpdateOperateHistogramX1Pixel(int value) {
			// The screen coordinate is divided by the zoom and truncated to an unzoomed pixel. For
			// example, zoom 1.5 and value 100 give 66.
			UpdateHistogramX1Pixel((int)((double)value / Model.Data.PictBoxZoomValue));
		}

		///<summary>
		/// ヒストグラムの判定エリア1右下座標X2Pixelの値を更新します。
		///  value     : 変更するヒストグラムの判定エリア1右下座標X2Pixelの値<br/>
		///</summary>
		///<param name="value">ヒストグラムの判定エリア1右下座標X2Pixel</param>
		///<seealso cref="Scope.HistogramParameters"/>
		public void UpdateOperateHistogramX2Pixel(int value) {
			// Same zoom correction as UpdateOperateHistogramX1Pixel.
			UpdateHistogramX2Pixel((int)((double)value / Model.Data.PictBoxZoomValue));
		}

		///<summary>
		/// ヒストグラムの判定エリア1左上座標Y1Pixelの値を更新します。
		///  value     : 変更するヒストグラムの判定エリア1左上座標Y1Pixelの値<br/>
		///</summary>
		///<param name="value">ヒストグラムの判定エリア1左上座標Y1Pixel</param>
		///<seealso cref="Scope.HistogramParameters"/>
		public void UpdateOperateHistogramY1Pixel(int value) {
			// Same zoom correction as UpdateOperateHistogramX1Pixel.
			UpdateHistogramY1Pixel((int)((double)value / Model.Data.PictBoxZoomValue));
		}

		///<summary>
		/// ヒストグラムの判定エリア1右下座標Y2Pixelの値を更新します。
		///  value     : 変更するヒストグラムの判定エリア1右下座標Y2Pixelの値<br/>
		///</summary>
		///<param name="value">ヒストグラムの判定エリア1右下座標Y2Pixel</param>
		///<seealso cref="Scope.HistogramParameters"/>
		public void UpdateOperateHistogramY2Pixel(int value) {
			// Same zoom correction as UpdateOperateHistogramX1Pixel.
			UpdateHistogramY2Pixel((int)((double)value / Model.Data.PictBoxZoomValue));
		}

		///<summary>
		/// ヒストグラムの判定エリアを移動します。
		///</summary>
		///<param name="HistEndXPoint">ヒストグラム判定エリアの左上のX座標</param>
		///<param name="HistEndYPoint">ヒストグラム判定エリアの左上のY座標</param>
		///<param name="HistXSize">ヒストグラム判定エリアの横サイズ</param>
		///<param name="HistYSize">ヒストグラム判定エリアの縦サイズ</param>
		///<seealso cref="Scope.HistogramParameters"/>
		public void UpdateOperateHistogramAllPixel(int HistEndXPoint, int HistEndYPoint, int HistXSize, int HistYSize) {
			// Position and size are all scaled by the same zoom and truncated, so the area is
			// passed to the model in unzoomed pixels. Truncating each value separately can shrink
			// the area by up to one pixel per edge.
			HistEndXPoint = (int)(HistEndXPoint / Model.Data.PictBoxZoomValue);
			HistEndYPoint = (int)(HistEndYPoint / Model.Data.PictBoxZoomValue);
			HistXSize = (int)(HistXSize / Model.Data.PictBoxZoomValue);
			HistYSize = (int)(HistYSize / Model.Data.PictBoxZoomValue);

			// Unlike the single-pixel setters, the move goes through the model, and re-measurement
			// happens only when it reports success.
			if (Model.UpdateHistogramAllPixel(HistEndXPoint, HistEndYPoint, HistXSize, HistYSize).IsSuccess()) {
				DoMeasurementRequestWithWaitRemote(Model.Active.Channel.ToChannels());
				HistogramDialog.GetValues();
			}
		}

		///<summary>
		/// 時間の表示単位を更新します。
		///</summary>
		///<param name="value">時間の表示単位</param>
		///<returns>エラーコード</returns>
		///<seealso cref="Scope.TimeDialogSettings"/>
		public ScopeError UpdateTimeUnit(Scope.TimeUnit value) {
			// The model decides whether the unit changed. On NoChange or failure, nothing below
			// runs.
			ScopeError result = Model.UpdateTimeUnit(value);

			if (result.IsSuccess()) {
				// The measurement item view is updated before re-measuring, so the new values are
				// shown with the new unit.
				UpdateMeasurementItemView();

				// 表示項目を更新するために再測定する
				DoMeasurementRequestWithWaitRemote(Scope.Channels.AllChannels);

				// ジッタの時間軸は、他の周期測定（周期・ジッタ等）の表示単位を反映するので
				// 単位が更新された場合、ジッタグラフの表示を更新する。
				if (ScopeOptionManager.Instance.IsSettingSamplingModeJitter) {
					// ジッタモード時のみグラフ更新
					if(!Model.Running) {
						// 停止時のみグラフ更新
						Model.Data.JitterGraphManager.UpdateActiveGraphDataImage();
					}
				}

				// Dialog refreshes come after the re-measurement so they show values computed in
				// the new unit.
				TimeDialog.UpdateView();
				MeasureDialog.UpdateView();
				HistogramDialog.UpdateView();
				ScopeMainView.UpdateTwiddlePopupLabel();
			}

			return result;
		}

		///<summary>
		/// 全マーカーの表示状態を設定します。
		///  true  : 表示
		///  false : 非表示
		///</summary>
		///<param name="state">設定する値</param>
		///<returns>エラーコード</returns>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public ScopeError UpdateAllMarkerEnabled(bool state) {
			// error is assigned inside the action given to DoMeasurementDrawView and read after
			// that call returns. This relies on the action having run by then; otherwise NoChange
			// is returned and MarkerDialog is not refreshed.
			ScopeError error = ScopeError.NoChange;
			DoMeasurementDrawView(() => {
				error = Model.UpdateAllMarkerEnabled(state);
			});
			if (error.IsSuccess()) {
				MarkerDialog.UpdateView();
			}
			return error;
		}

		///<summary>
		/// マーカーの測定結果の表示状態を設定します。
		///  true  : 表示
		///  false : 非表示
		///</summary>
		///<param name="enabled">設定する値</param>
		///<returns>エラーコード</returns>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public ScopeError UpdateMarkerDisplayResult(bool enabled) {
			// The model is updated directly rather than inside DoMeasurementDrawView. On success,
			// the layout's result type is reselected through the BackLast search, then a redraw
			// runs with no action.
			ScopeError result = Model.UpdateMarkerDisplayResult(enabled);
			if (result.IsSuccess()) {
				LayoutPresenter.UpdateCurrentResultType(() => Model.SearchResultType(Scope.SwitchResultType.BackLast));
				DoMeasurementDrawView(null);
			}

			return result;
		}

		///<summary>
		/// マーカー1の表示状態を設定します。
		///  true  : 表示
		///  false : 非表示
		///</summary>
		///<param name="enabled">設定する値</param>
		///<returns>エラーコード</returns>
		public ScopeError UpdateMarkerEnabledX1(bool enabled) {
			// Same captured-result pattern as UpdateAllMarkerEnabled, for marker X1 only.
			ScopeError error = ScopeError.NoChange;
			DoMeasurementDrawView(() => {
				error = Model.UpdateMarkerEnabledX1(enabled);
			});
			if (error.IsSuccess()) {
				MarkerDialog.UpdateView();
			}
			return error;
		}

		///<summary>
		/// マーカー2の表示状態を設定します。
		///  true  : 表示
		///  false : 非表示
		///</summary>
		///<param name="enabled">設定する値</param>
		///<returns>エラーコード</returns>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public ScopeError UpdateMarkerEnabledX2(bool enabled) {
			// Same captured-result pattern, for marker X2.
			ScopeError error = ScopeError.NoChange;
			DoMeasurementDrawView(() => {
				error = Model.UpdateMarkerEnabledX2(enabled);
			});
			if (error.IsSuccess()) {
				MarkerDialog.UpdateView();
			}
			return error;
		}

		///<summary>
		/// マーカー1の表示状態を設定します。
		///  true  : 表示
		///  false : 非表示
		///</summary>
		///<param name="enabled">設定する値</param>
		///<returns>エラーコード</returns>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public ScopeError UpdateMarkerEnabledY1(bool enabled) {
			// Same captured-result pattern, for marker Y1.
			ScopeError error = ScopeError.NoChange;
			DoMeasurementDrawView(() => {
				error = Model.UpdateMarkerEnabledY1(enabled);
			});
			if (error.IsSuccess()) {
				MarkerDialog.UpdateView();
			}
			return error;
		}

		///<summary>
		/// マーカー2の表示状態を設定します。
		///  true  : 表示
		///  false : 非表示
		///</summary>
		///<param name="enabled">設定する値</param>
		///<returns>エラーコード</returns>
		///<seealso cref="ScopeExtension.IsSuccess"/>
		public ScopeError UpdateMarkerEnabledY2(bool enabled) {
			// Same captured-result pattern, for marker Y2.
			ScopeError error = ScopeError.NoChange;
			DoMeasurementDrawView(() => {
				error = Model.UpdateMarkerEnabledY2(enabled);
			});
			if (error.IsSuccess()) {
				MarkerDialog.UpdateView();
			}
			return error;
		}

		///<summary>
		/// マーカー1のX座標を更新します。
		///  value     : 変更するマーカー1のX座標の値<br/>
		///</summary>
		///<param name="value">マーカー1のX座標</param>
		public void UpdateMarkerX1(double value) {
			// The marker position setters write Model.Data inside DoMeasurementDrawView with no
			// range or change check. They return nothing and do not refresh MarkerDialog.
			DoMeasurementDrawView(() => {
				Model.Data.MarkerX1 = value;
			});
		}

		///<summary>
		/// マーカー2のX座標を更新します。
		///  value     : 変更するマーカー2のX座標の値<br/>
		///</summary>
		///<param name="value">マーカー2のX座標</param>
		public void UpdateMarkerX2(double value) {
			// Same unconditional write as UpdateMarkerX1.
			DoMeasurementDrawView(() => {
				Model.Data.MarkerX2 = value;
			});
		}
		///<summary>
		/// マーカー1のX座標Pixelの値を更新します。
		///  value     : 変更するマーカー1のX座標Pixelの値<br/>
		///</summary>
		///<param name="value">マーカー1のX座標</param>
		public void UpdateMarkerX1Pixel(double value) {
			// The X pixel position is stored as a double, so sub-pixel positions from zoomed views
			// are kept.
			DoMeasurementDrawView(() => {
				Model.Data.MarkerX1Pixel = value;
			});
		}

		///<summary>
		/// マーカー2のX座標Pixelの値を更新します。
		///  value     : 変更するマーカー2のX座標Pixelの値<br/>
		///</summary>
		///<param name="value">マーカー2のX座標</param>
		public void UpdateMarkerX2Pixel(double value) {
			// Same double-valued store for marker X2.
			DoMeasurementDrawView(() => {
				Model.Data.MarkerX2Pixel = value;
			});
		}

		///<summary>
		/// マーカー1のY座標Pixelの値を更新します。
		///  value     : 変更するマーカー1のY座標Pixelの値
		///</summary>
		///<param name="value">マーカー1のY座標</param>
		public void UpdateMarkerY1Pixel(int value) {
			// The Y pixel position is an int, unlike the X pixel setters.
			DoMeasurementDrawView(() => {
				Model.Data.MarkerY1Pixel = value;
			});
		}

		///<summary>
		/// マーカー2のY座標Pixelの値を更新します。
		///  value     : 変更するマーカー2のY座標Pixelの値
		///</summary>
		///<param name="value">マーカー2のY座標</param>
		public void UpdateMarkerY2Pixel(int value) {
			// Same int-valued store for marker Y2.
			DoMeasurementDrawView(() => {
				Model.Data.MarkerY2Pixel = value;
			});
		}

		///<summary>
		/// マーカー1のY座標の値を更新します。
		///  value     : 変更するマーカー1のY座標の値<br/>
		///</summary>
		///<param name="channel">位置を変更するチャンネル</param>
		///<param name="value">マーカー1のY座標</param>
		public void UpdateMarkerY1(Scope.Channel channel, double value) {
			// Pixel rows count down from yTop, so pixel = (yTop - value) * multiple. For example,
			// yTop 100, yRange 200 and Height 400 give multiple 2. Value 30.3 then gives y1 = 139
			// (back to 30.5) and adjustment 140 (back to 30.0). 0.2 < 0.3 keeps 139.
			double yTop = this.Model[channel].YTop;
			double yRange = this.Model[channel].YRange;
			double multiple = Scope.SamplingDataSize.Height / yRange; //yRange[mV] * multiple = Height[pixel]
			int y1 = (int)((yTop - value) * multiple); //pixel座標(数値入力値からpixel座標へ変換)
			double valuePixel = yTop - y1 / multiple; //y1からmV, nsに逆変換
			// The step goes the opposite way from the mask YDelta conversion, because a larger
			// pixel here means a smaller value.
			int adjustment = valuePixel > value ? y1 + 1 : y1 - 1; //数値入力値に近づける値[pixel]
			double adjustmentValuePixel = yTop - adjustment / multiple; //adjustmentからmV, nsに逆変換
			// Ties go to adjustment, because the comparison is strict.
			if (Math.Abs(valuePixel - value) < Math.Abs(adjustmentValuePixel - value)) {
				UpdateMarkerY1Pixel(y1);
			} else {
				UpdateMarkerY1Pixel(adjustment);
			}
		}

		///<summary>
		/// マーカー2のY座標の値を更新します。
		///  value     : 変更するマーカー2のY座標の値
		///</summary>
		///<param name="channel">位置を変更するチャンネル</param>
		///<param name="value">マーカー2のY座標</param>
		public void UpdateMarkerY2(Scope.Channel channel, double value) {
			// Same downward pixel conversion and nearest-pixel choice as UpdateMarkerY1, applied
			// to marker 2.
			double yTop = this.Model[channel].YTop;
			double yRange = this.Model[channel].YRange;
			double multiple = Scope.SamplingDataSize.Height / yRange; //yRange[mV] * multiple = Height[pixel]
			int y2 = (int)((yTop - value) * multiple); //pixel座標(数値入力値からpixel座標へ変換)
			double valuePixel = yTop - y2 / multiple; //y2からmV, nsに逆変換
			int adjustment = valuePixel > value ? y2 + 1 : y2 - 1; //数値入力値に近づける値[pixel]
			double adjustmentValuePixel = yTop - adjustment / multiple; //adjustmentからmV, nsに逆変換
			if (Math.Abs(valuePixel - value) < Math.Abs(adjustmentValuePixel - value)) {
				UpdateMarkerY2Pixel(y2);
			} else {
				UpdateMarkerY2Pixel(adjustment);
			}
		}

		///<summary>
		/// マーカー1のX座標Pixelの値を更新します。(小数)
		///  value     : 変更するマーカー1のX座標Pixelの値<br/>
		///</summary>
		///<param name="value">マーカー1のX座標</param>
		public void UpdateOperateMarkerX1Pixel(double value) {
			// No truncation here: X marker pixels stay doubles after dividing by the zoom.
			UpdateMarkerX1Pixel(value / Model.Data.PictBoxZoomValue);
		}

		///<summary>
		/// マーカー2のX座標Pixelの値を更新します。(小数)
		///  value     : 変更するマーカー2のX座標Pixelの値<br/>
		///</summary>
		///<param name="value">マーカー2のX座標</param>
		public void UpdateOperateMarkerX2Pixel(double value) {
			// Same untruncated zoom correction for marker X2.
			UpdateMarkerX2Pixel(value / Model.Data.PictBoxZoomValue);
		}


		///<summary>
		/// マーカー1のY座標Pixelの値を更新します。
		///  value     : 変更するマーカー1のY座標Pixelの値
		///</summary>
		///<param name="value">マーカー1のY座標</param>
		internal void UpdateOperateMarkerY1Pixel(int value) {
			// Y marker pixels are truncated to int after the zoom correction.
			UpdateMarkerY1Pixel((int)((double)value / Model.Data.PictBoxZoomValue));
		}

		///<summary>
		/// マーカー2のY座標Pixelの値を更新します。
		///  value     : 変更するマーカー2のY座標Pixelの値
		///</summary>
		///<param name="value">マーカー2のY座標</param>
		internal void UpdateOperateMarkerY2Pixel(int value) {
			// Same truncating zoom correction for marker Y2.
			UpdateMarkerY2Pixel((int)((double)value / Model.Data.PictBoxZoomValue));
		}

		///<summary>
		/// 電圧軸の値の変更に付随するビューの変更を行います。
		/// 対象：ヒストグラム、マスク位置合わせ時のカーソル、電圧軸設定画面、レンジ表示
		///</summary>
		public void UpdateYParameterViewsFromAmplitude() {
			// The model's histogram Y markers are recalculated on the calling thread. Only the
			// view refresh below is marshalled.
			Model.UpdateHistogramYMarkerParameters();
			// Only dialogs that are currently shown as the quick menu or the setting dialog are
			// refreshed. The twiddle popup label is always refreshed.
			Action action = () => {
				if (this.ScopeMainView.CurrentQuickMenu == HistogramDialog) {
					HistogramDialog.UpdateView();
				}

				if (this.ScopeMainView.CurrentSettingDialog == MeasureDialog) {
					MeasureDialog.GetValuesMaskAlignMarkers();
				}

				if (this.ScopeMainView.CurrentSettingDialog == AmplitudeDialog) {
					AmplitudeDialog.UpdateView();
				}
				this.ScopeMainView.UpdateTwiddlePopupLabel();
			};

			if (this.ScopeMainView.InvokeRequired) {
				// BeginInvoke is asynchronous, so from a worker thread this method returns before
				// the views are refreshed.
				this.ScopeMainView.BeginInvoke(action);
			} else {
				action();
			}
		}

		///<summary>
		/// チャンネルのオンオフのビューの更新を行います。
		///</summary>
		///<param name="channel">チャンネル</param>
		public void UpdateChannelEnableStatus(Scope.Channel channel) {
			if (this.ScopeMainView.InvokeRequired) {
				// From a worker thread, the call is re-run on the UI thread with Invoke and waits
				// for it to finish.
				this.ScopeMainView.Invoke(new Action<Scope.Channel>(UpdateChannelEnableStatus), channel);
				return;
			}

			// An enabled channel that is already active is switched off. An enabled channel that
			// is not active is only made active, not switched off.
			if (this.Model.Data[channel].Enabled) {
				if (this.Model.Active.Channel == channel) {
					UpdateChannelEnabled(channel.ToChannelType(), false);
					return;
				}

				UpdateActiveChannel(channel);
			} else {
				// A disabled channel is switched on. If measurement is running with AllSelect,
				// every channel then gets a state request.
				UpdateChannelEnabled(channel.ToChannelType(), true);

				if (this.Model.Running && this.Model.Data.AllSelect) {
					List<Tuple<Scope.Channels, Scope.MeasurementStateRequest>> values = ScopeUtility.MakeMeasurementStateRequestList(Scope.ChannelArray.Length);
					foreach (Scope.Channel c in Scope.ChannelArray) {
						// Channels that are already running get only ClearRequest. Stopped
						// channels also get RunRequest and ParamChangedRequest, so they start with
						// fresh parameters.
						if (this.Model[c].Running) {
							values.Add(ScopeUtility.MakeMeasurementStateRequest(
								c.ToChannels(),
								Scope.MeasurementStateRequest.ClearRequest));
						} else {
							values.Add(ScopeUtility.MakeMeasurementStateRequest(
								c.ToChannels(),
								Scope.MeasurementStateRequest.RunRequest |
								Scope.MeasurementStateRequest.ClearRequest |
								Scope.MeasurementStateRequest.ParamChangedRequest));
						}
					}
				 	UpdateMeasurementStateRequest(values);
				}
			}
		}

		/// <summary>
		/// チャンネルの表示状態のビューの更新を行います。
		/// </summary>
		/// <param name="channelType">チャンネル</param>
		/// <param name="enabled">チャンネルの表示状態</param>
		public void UpdateChannelEnabled(Scope.ChannelType channelType, bool enabled) {
			// Same UI-thread marshalling as UpdateChannelEnableStatus.
			if (ScopeMainView.InvokeRequired) {
				ScopeMainView.Invoke(new Action<Scope.ChannelType, bool>(UpdateChannelEnabled), channelType, enabled);
				return;
			}

			Scope.Channels targetChannels = Model.GetChannels(channelType);
			// The active channel defaults to the current one, so it stays unchanged unless a case
			// below picks another.
			Scope.Channel tmpActiveChannel = Model.Data.InnerActiveChannel;

			if (channelType != Scope.ChannelType.ALL) {
				// 単一チャンネルの操作
				Scope.Channel channel = targetChannels.ToChannel();

				// In the single-channel case, enabling makes that channel the new active one.
				Model.Data[channel].Enabled = enabled;

				if (enabled) {
					tmpActiveChannel = channel;
				} else if (Model.Data.InnerActiveChannel == channel) {
					//表示中のチャンネルをオフにしたら、active.channelは別のチャンネルに移す
					foreach (Scope.Channel ch in Scope.ChannelArray) {
						// If the active channel is switched off, the first still-enabled channel
						// in ChannelArray order takes over. If none is enabled, tmpActiveChannel
						// keeps the disabled channel.
						if (Model.Data[ch].Enabled) {
							tmpActiveChannel = ch;
							break;
						}
					}
				}
			} else {
				// 全チャンネルを操作
				foreach (Scope.Channel ch in Scope.ChannelArray) {
					// In the ALL case, only channels whose Exist is true are changed, and the
					// active channel is left as it was.
					if (Model.Data[ch].Exist) {
						Model.Data[ch].Enabled = enabled;
					}
				}
			}

			Model.SetRedrawGNDBitmapRequest();

			// 測定を停止する
			if (enabled == false) {
				// Channels are bit flags: only target channels that are also in
				// MultiMeasurementChannels are stopped. An empty intersection (0) skips
				// StopMeasurement.
				Scope.Channels chs = targetChannels & Model.MultiMeasurementChannels;
				if (chs != 0) {
					StopMeasurement(chs);
				}
			}

			// The manual re-measure and view refresh below run only on the failure path.
			if (UpdateActiveChannel(tmpActiveChannel).IsFailure()) {
				// チャンネル切り替えに失敗した=ActiveChannelが動かなかった
				// 再測定してビューを全面更新
				DoMeasurementRequestWithWaitRemote(targetChannels);

				if (this.ScopeMainView.CurrentSettingDialog != null) {
					this.ScopeMainView.CurrentSettingDialog.UpdateView();
				}

				if (this.ScopeMainView.CurrentQuickMenu != null) {
					this.ScopeMainView.CurrentQuickMenu.UpdateView();
				}

				this.ScopeMainView.UpdateView();
			}
		}

		///<summary>
		/// CHA/CHB合成表示を在り/なしを変更します。
		///</summary>
		///<param name="enabled">CHA/CHB合成表示を在り/なし</param>
		public ScopeError UpdateChannelMathEnabled(bool enabled) {
			if (ScopeMainView.InvokeRequired) {
				// From a worker thread, the UI-thread call's ScopeError is returned through Invoke
				// and cast back.
				return (ScopeError)ScopeMainView.Invoke(new Func<bool, ScopeError>(UpdateChannelMathEnabled), enabled);
			}

			if (enabled == Model.Data.ChannelMathEnabled) {
				return ScopeError.NoChange;
			}

			// The running state is captured before StopAndClearMeasurement so measurement can be
			// restarted at the end.
			bool running = Model.Running;

			StopAndClearMeasurement(Scope.Channels.AllChannels);

			try {
				// ChannelMathChanging stays true while the switch is in progress, and the finally
				// block resets it even if something below throws.
				Model.Data.ChannelMathChanging = true;

				// MakeFlag's result is disposed at the end of the using block, which bounds the
				// period in which measurement is disabled during the switch.
				using (Model.Data.MeasurementDisabledManager.MakeFlag()) {
					Model.Data.ChannelMathEnabled = enabled;

					if (enabled) {
						// アクティブチャンネルをAにする
						Model.UpdateAllSelect(true);
						UpdateActiveChannel(Scope.Channel.A);

						// アイパターン測定時のみ、B用のパラメータを設定する。
						if (Model.Data.ChannelMathEnabled && Model.Data.SamplingMode.IsEyeMode()) {
							// Channel B takes A's delay (eye mode only), filter and signal type,
							// so both inputs to the combined display share A's settings.
							Model.Data[Scope.Channel.B].Delay = Model.Data[Scope.Channel.A].Delay;
						}
						if (Model.Data[Scope.Channel.A].Filter != Model.Data[Scope.Channel.B].Filter) {
							Model.Data[Scope.Channel.B].Filter = Model.Data[Scope.Channel.A].Filter;
						}
						Model[Scope.Channel.B].UpdateSignalType(Model.Data[Scope.Channel.A].SignalType);

						Model.RoundChannelMathScaleOffsetWithAttenuation();

						// 表示を記憶しておく。
						Model.Data[Scope.Channel.A].BeforeChannelMathMode = Model.Data[Scope.Channel.A].Enabled;
						Model.Data[Scope.Channel.B].BeforeChannelMathMode = Model.Data[Scope.Channel.B].Enabled;

						UpdateChannelEnabled(Scope.ChannelType.CHA, true);
						UpdateChannelEnabled(Scope.ChannelType.CHB, false);
					} else {
						// 記憶しておいた表示状態に戻す。
						UpdateChannelEnabled(Scope.ChannelType.CHB, Model.Data[Scope.Channel.B].BeforeChannelMathMode);
						UpdateChannelEnabled(Scope.ChannelType.CHA, Model.Data[Scope.Channel.A].BeforeChannelMathMode);
					}

					// 合成表示ＯＮの時は、レンジ選択ボタンは縦軸倍率と縦軸オフセットを表示する。
					if (enabled) {
						UpdateToggleTwiddlePopupSelect(Scope.TwiddleParameters.AmplitudeScale);
						UpdateToggleTwiddlePopupSelect(Scope.TwiddleParameters.AmplitudeOffset);
					}
					// The voltage-axis related views are refreshed in both directions, while
					// measurement is still disabled.
					UpdateYParameterViewsFromAmplitude();
				}
			} finally {
				Model.Data.ChannelMathChanging = false;
			}

			// The display is cleared and the views are refreshed after the finally block, once
			// ChannelMathChanging is false again.
			ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
			ScopeMainView.UpdateView();
			ScopeMainView.UpdateViewQuickMenuButton();		// [A,B]選択ボタンを表示状態を更新する。
			ScaleOffsetDialog.UpdateView();	//全チャンネルへ反映する処理 Ch毎にはできない
			SetupDialog.UpdateView();

			// Measurement is restarted on all channels only if it was running before the switch.
			if (running) {
				// 測定中だった場合は測定を再開する
				StartMeasurement(Scope.Channels.AllChannels);
			}

			return ScopeError.None;
		}

		///<summary>
		/// CHA/CHB合成表示の計算方法を変更します。<br/>
		/// 合成表示中に変更した場合は、測定を停止・クリアしてから変更し、測定中だった場合は測定を再開します。
		///</summary>
		///<param name="value">合成計算方法の方法</param>
		///<seealso cref="Scope.ChannelMathCalculationType"/>
		public void UpdateChannelMathCalculationType(Scope.ChannelMathCalculationType value) {
			// While the combined display is off, the type is only stored, with no stop or display
			// clear.
			if (!Model.Data.ChannelMathEnabled) {
				Model.Data.ChannelMathCalculationType = value;
				return;
			}

			if (Model.Data.ChannelMathCalculationType != value) {
				// 測定中か？
				bool running = Model.Running;

				// With the combined display on, a different type stops and clears all channels
				// before it is applied. Measurement resumes afterwards if it was running.
				StopAndClearMeasurement(Scope.Channels.AllChannels);

				Model.Data.ChannelMathCalculationType = value;

				ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);

				if (running) {
					StartMeasurement(Scope.Channels.AllChannels);
				}
			}
		}

		///<summary>
		/// チャンネルがElectricalかOpticalかを判断して、
		/// 現在のチャンネルの状態に合った文字列を返す。
		///</summary>
		public string CreateChannelButtonText(bool enabled, Scope.Channel channel) {
			// The text is "Ch " plus channel.ToString(). In quad-channel mode it ends with a
			// newline and no type suffix.
			string chNum = "Ch " + channel.ToString();
			if (Model.Data.QuadChannelEnabled) {
				return string.Format("{0} {1}", chNum, Environment.NewLine);
			}

			// The second line is "(Elec.)" for electrical channels, "(SMF)" or "(MMF)" for optical
			// ones depending on the wavelength, and empty when the channel is neither.
			string el0p = "";
			if (Model.Data[channel].IsElectrical) {
				el0p = "Elec.";
			} else if (Model.Data[channel].IsOptical) {
				if (Model.Data[channel].Wavelength.IsSMF()) {
					el0p = "SMF";
				} else {
					el0p = "MMF";
				}
			}

			if (el0p != "") {
				el0p = "(" + el0p + ")";
			}
			return string.Format("{0} {1}{2}", chNum, Environment.NewLine, el0p);
		}

		///<summary>
		/// データクロックの追従機能の動作状態を変更します。
		///</summary>
		public void DataClockTrackingChanged() {
			// The parameterless overload passes true, which forces the data-rate update in both
			// tracking branches below.
			DataClockTrackingChanged(true);
		}

		///<summary>
		/// データクロックを変更します。
		///</summary>
		public void DataClockTrackingChanged(bool Update) {
			// 追従が無効なら信号受け入れも無効にしてから
			if (!Model.Data.DataClockTrackingEnabled && !Model.Data.PatternLengthTrackingEnabled) {
				// The same event number is sent with argument 0 when both clock and pattern-length
				// tracking are off, and -1 otherwise. This happens before any tracking channel is
				// looked up.
				AppMngWrapper.AmIfSendEvent(10014, new IntPtr(0));
			} else {
				AppMngWrapper.AmIfSendEvent(10014, new IntPtr(-1));
			}
			// The tracking channel handle is reset on every call, so it stays Zero unless a
			// matching module is found below.
			Model.Data.DataClockTrackingChannel = IntPtr.Zero;
			if (Model.Data.DataClockTrackingEnabled) {
				/* モジュール情報取得 */
				IntPtr ptr = AppMngWrapper.AmIfGetUnitInfo(Model.Data.Module);
				AppMngWrapper.AEUNITINFO aEUNITINFO = new AppMngWrapper.AEUNITINFO();
				// The native unit information is copied into the managed AEUNITINFO structure so
				// its slot pointers can be walked.
				aEUNITINFO = (AppMngWrapper.AEUNITINFO)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, aEUNITINFO.GetType());
				bool chb = false;
				// A tracking source whose name contains "2" sets chb. This skips the first
				// matching module, so the second one is used; otherwise the first one is used.
				if (Model.Data.DataClockTrackingSource.ToString().Contains("2")) {
					chb = true;
				}
				for (int i = 0; i < aEUNITINFO.AESLOTINFOSlotInfo.Length; i++) {
					// Empty slots, with a Zero pointer, are skipped. For each occupied slot, the
					// slot and module information are marshalled in turn.
					if (aEUNITINFO.AESLOTINFOSlotInfo[i] != IntPtr.Zero) {
						AppMngWrapper.AESLOTINFO aESLOTINFO = new AppMngWrapper.AESLOTINFO();
						aESLOTINFO = (AppMngWrapper.AESLOTINFO)System.Runtime.InteropServices.Marshal.PtrToStructure(
							aEUNITINFO.AESLOTINFOSlotInfo[i], aESLOTINFO.GetType()
						);
						AppMngWrapper.AEMODULEINFO aEMODULEINFO = new AppMngWrapper.AEMODULEINFO();
						aEMODULEINFO = (AppMngWrapper.AEMODULEINFO)System.Runtime.InteropServices.Marshal.PtrToStructure(
							aESLOTINFO.AEMODULEINFOModuleInfo, aEMODULEINFO.GetType()
						);
						String eng = new String(aEMODULEINFO.szModuleName);
						// Only modules whose name contains "PPGED" are considered. The handle is
						// taken from the slot's first channel information entry, and the scan
						// stops at the first module used.
						if (eng.Contains("PPGED")) {
							if (chb) {
								chb = false;
							} else {
								AppMngWrapper.AECHANNELINFO aECHANNELINFO = new AppMngWrapper.AECHANNELINFO();
								aECHANNELINFO = (AppMngWrapper.AECHANNELINFO)System.Runtime.InteropServices.Marshal.PtrToStructure(
									aESLOTINFO.AECHANNELINFOChannelInfo[0], aECHANNELINFO.GetType()
								);
								Model.Data.DataClockTrackingChannel = aECHANNELINFO.hChannel;
								break;
							}
						}
					}
				}
				// par receives the parameter value read from the module in the non-CRU branch. ret
				// and cuEXT_PAIX are passed to that native call as they stand.
				Int64 par = 0;
				UInt32 ret = 8;
				uint cuEXT_PAIX = 157;
				// The previous ClockSelect and ClockOutput are kept before being overwritten from
				// Model.Data, so the checks below can detect a change in either.
				AppMngWrapper.PPGEDClockSelect2110A select = ClockSelect;
				AppMngWrapper.PPGEDClockOutput2110A output = ClockOutput;
				ClockSelect = (AppMngWrapper.PPGEDClockSelect2110A)Model.Data.ClockSelect;
				ClockOutput = (AppMngWrapper.PPGEDClockOutput2110A)Model.Data.ClockOutput;
				// CRU tracking does not use the module handle. It updates when forced, when the
				// multiplier differs from the firmware's, or when the clock select or output
				// changed.
				if (Model.Data.DataClockTrackingSource == Scope.TrackingSource.CRU) {
					if (
						Update ||
						Model.Data.ClockFrequencyMultiplier != Model.Data.Firmware.ClockFrequencyMultiplier ||
						select != ClockSelect ||
						output != ClockOutput
					) {
						if (Model.Data.DataClockTrackingEnabled) {
							Model.Data.DivideRatio = Model.Data.ClockFrequencyMultiplier;
						}
						Int64 rate;
						// The rate comes from CRURate for the CRU26G target and from
						// ExternalCRURate for any other target.
						if (Model.Data.TrackingTargetCRU == Scope.TrackingTargetCRU.CRU26G) {
							rate = Model.Data.CRURate;
						} else {
							rate = Model.Data.ExternalCRURate;
						}
						Model.UpdateDataRate(rate, true);
						// Only the time or measure setting dialog and the histogram quick menu are
						// refreshed, and only if currently shown. The display is then cleared for
						// all channels.
						if (
							ScopeMainView.CurrentSettingDialog == TimeDialog ||
							ScopeMainView.CurrentSettingDialog == MeasureDialog
						) {
							ScopeMainView.CurrentSettingDialog.UpdateView();
						}
						if (ScopeMainView.CurrentQuickMenu == HistogramDialog) {
							ScopeMainView.CurrentQuickMenu.UpdateView();
						}
						ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
					}
				} else {
					// The non-CRU path needs a tracking channel found above and a native read that
					// returns 0. Otherwise nothing is updated.
					if (Model.Data.DataClockTrackingChannel != IntPtr.Zero) {
						if (0 == AppMngWrapper.AmIfGetModuleParameterValue(
							Model.Data.DataClockTrackingChannel, cuEXT_PAIX, 0, ref par, ref ret)) {
							UInt16 multiplier = 1;
							bool mode;
							// If the firmware reports either CRU function bit, the multiplier is 1
							// and the update is forced. Otherwise the model's multiplier is used,
							// raised from 1 to 4 for the PPG_CLOCKOUT source.
							if (
								((Model.Data.Firmware.FunctionEnable & ScopeBoardInterface.FunctionBits.HighFrequencyCRU)
								== ScopeBoardInterface.FunctionBits.HighFrequencyCRU) ||
								((Model.Data.Firmware.FunctionEnable & ScopeBoardInterface.FunctionBits.LowFrequencyCRU)
								== ScopeBoardInterface.FunctionBits.LowFrequencyCRU)
							) {
								multiplier = 1;
								Update = true;
							} else {
								multiplier = Model.Data.ClockFrequencyMultiplier;
								if (Model.Data.DataClockTrackingSource.Equals(Scope.TrackingSource.PPG_CLOCKOUT) && multiplier == 1) {
									multiplier = 4;
								}
							}
							// mode decides whether DivideRatio is left alone. When forced, mode
							// holds only for PPG_UserDefined rate tracking; otherwise it holds for
							// the ED1, PPG2 and PPG sources.
							if (Update) {
								mode = Model.Data.DataClockRateTracking == Scope.DataClockRateTrackingMode.PPG_UserDefined;
							} else {
								mode =
									Model.Data.DataClockTrackingSource.Equals(Scope.TrackingSource.ED1) ||
									Model.Data.DataClockTrackingSource.Equals(Scope.TrackingSource.PPG2) ||
									Model.Data.DataClockTrackingSource.Equals(Scope.TrackingSource.PPG)
								;
							}
							if (
								Update ||
								multiplier != Model.Data.Firmware.ClockFrequencyMultiplier ||
								select != ClockSelect ||
								output != ClockOutput
							) {
								if (!mode && Model.Data.DataClockTrackingEnabled) {
									Model.Data.DivideRatio = multiplier;
								}
								// The value read from the module becomes the new data rate.
								Model.UpdateDataRate(par, true);
								// The divide ratio is then pulled back into the clock range. For
								// example, DataRate 10e9 with MaxClockRate 3e9 gives ceiling(3.33)
								// = 4, and with MinClockRate 4e9 it gives floor(2.5) = 2.
								if (Model.Data.ClockRate < Model.Data.MinClockRate) {
									Model.UpdateDivideRatio((int)(Math.Floor(Model.Data.DataRate / Model.Data.MinClockRate)));
								} else if (Model.Data.ClockRate > Model.Data.MaxClockRate) {
									Model.UpdateDivideRatio((int)(Math.Ceiling(Model.Data.DataRate / Model.Data.MaxClockRate)));
								}
								// The views are refreshed and the display is cleared as in the CRU
								// branch, but only after a rate update.
								if (
									ScopeMainView.CurrentSettingDialog == TimeDialog ||
									ScopeMainView.CurrentSettingDialog == MeasureDialog
								) {
									ScopeMainView.CurrentSettingDialog.UpdateView();
								}
								if (ScopeMainView.CurrentQuickMenu == HistogramDialog) {
									ScopeMainView.CurrentQuickMenu.UpdateView();
								}
								ScopeMainView.ParamChanged_ClearDisplay(Scope.Channels.AllChannels);
							}
						}
					}
				}

			}
		}

	}
}
