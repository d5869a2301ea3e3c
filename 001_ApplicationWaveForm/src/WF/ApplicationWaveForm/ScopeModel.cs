/*
 * Renders the scope's eye-diagram result bitmaps and their text overlays, and turns queued run,
 * hold, clear, parameter-change and reuse requests into a new per-channel running state.
 * CreateResultEyeBitmap fills either the jitter graph controls or a single or overlap bitmap under
 * the result bitmap lock. The Draw* methods paint warnings, common text, user labels and markers
 * onto a Graphics supplied by the caller. Requests are added with UpdateMeasurementStateRequest
 * and applied by CheckMeasurementStateRequest on a copy of Data.RunningState. That copy takes
 * effect only when passed to UpdateRunHoldState, while GetDrawRequestedChannels and
 * UpdateDrawRequestedTime decide which channels get redrawn and when.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Linq;
using System.Drawing;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Scope用モデルクラス
    /// </summary>
    partial class ScopeModel
    {
        #region Method

        /// <summary>
        /// 描画用のResultEyeBitmapを取得
        /// </summary>
        public Bitmap CreateResultEyeBitmap()
        {
            // Stays null in graph mode and when DisplayType is neither Overlap nor Single, so
            // callers must handle a null return.
            Bitmap bitmap = null;
            // The lock is held across both rendering and cloning, so the shared result bitmaps are
            // not redrawn while a copy is being taken.
            lock (Result.ResultEyeBitmapLock)
            {
                // In graph mode the bitmaps go straight to the active jitter graph controls and
                // nothing is returned to the caller.
                if(Data.CurrentPictureBoxSelect == Scope.CurrentPictureBoxType.Graph)
                {
                    // Eye and Eye1 graphs are rendered with the equalizer Off and Eye2 graphs with
                    // it On, each into that channel's bitmap for the chosen setting.
                    foreach (JitterGraphList graph in Data.JitterGraphManager.ActiveGraphs)
                    {
                        switch (graph.GraphKind)
                        {
                        // With pattern search enabled the shared bitmap shows only the active
                        // channel with the equalizer off; otherwise every channel is overlapped
                        // into it.
                        case JpnJitterGraph.Eye:  
                            if (Data.PatternSearchEnable)
                            {
                                WriteSingleResultEyeBitmap(this.Active.Channel, Result.ResultEyeBitmap, Scope.ReferenceEqualizer.Off);
                            }
                            else 
                            {
                                WriteOverlapResultEyeBitmap(Result.ResultEyeBitmap);
                            }
                            break;
                        case JpnJitterGraph.Eye1_CH1:
                            WriteSingleResultEyeBitmap(Scope.Channel.A, Result[Scope.Channel.A].ResultEyeBitmap[ Scope.ReferenceEqualizer.Off ], Scope.ReferenceEqualizer.Off);
                            break;
                        case JpnJitterGraph.Eye1_CH2:
                            WriteSingleResultEyeBitmap(Scope.Channel.B, Result[Scope.Channel.B].ResultEyeBitmap[ Scope.ReferenceEqualizer.Off ], Scope.ReferenceEqualizer.Off);
                            break;
                        case JpnJitterGraph.Eye1_CH3:
                            WriteSingleResultEyeBitmap(Scope.Channel.C, Result[Scope.Channel.C].ResultEyeBitmap[ Scope.ReferenceEqualizer.Off ], Scope.ReferenceEqualizer.Off);
                            break;
                        case JpnJitterGraph.Eye1_CH4:
                            WriteSingleResultEyeBitmap(Scope.Channel.D, Result[Scope.Channel.D].ResultEyeBitmap[ Scope.ReferenceEqualizer.Off ], Scope.ReferenceEqualizer.Off);
                            break;
                        case JpnJitterGraph.Eye2_CH1:
                            WriteSingleResultEyeBitmap(Scope.Channel.A, Result[ Scope.Channel.A ].ResultEyeBitmap[ Scope.ReferenceEqualizer.On ], Scope.ReferenceEqualizer.On);
                            break;
                        case JpnJitterGraph.Eye2_CH2:
                            WriteSingleResultEyeBitmap(Scope.Channel.B, Result[ Scope.Channel.B ].ResultEyeBitmap[ Scope.ReferenceEqualizer.On ], Scope.ReferenceEqualizer.On);
                            break;
                        case JpnJitterGraph.Eye2_CH3:
                            WriteSingleResultEyeBitmap(Scope.Channel.C, Result[ Scope.Channel.C ].ResultEyeBitmap[ Scope.ReferenceEqualizer.On ], Scope.ReferenceEqualizer.On);
                            break;
                        case JpnJitterGraph.Eye2_CH4:
                            WriteSingleResultEyeBitmap(Scope.Channel.D, Result[ Scope.Channel.D ].ResultEyeBitmap[ Scope.ReferenceEqualizer.On ], Scope.ReferenceEqualizer.On);
                            break;
                        // Graph kinds other than the eye graphs skip MakeGraphData through
                        // continue, so only eye graphs are refreshed here.
                        default:
                            continue;
                        }
                        Data.JitterGraphTbl[graph.GraphKind].GraphControl.MakeGraphData(Result.ResultEyeBitmap);
                    }
                    return null;
                }

                // The active channel is read once here and used both for rendering and for
                // choosing which bitmap to clone.
                Scope.Channel channel = this.Active.Channel;
                switch (Data.DisplayType)
                {
                case Scope.DisplayType.Overlap:
                    // 全ch表示
                    WriteOverlapResultEyeBitmap(Result.ResultEyeBitmap);
                    // The clone gives the caller its own bitmap, so it can keep drawing after the
                    // lock is released and the shared bitmap is reused.
                    bitmap = Result.ResultEyeBitmap.Clone() as Bitmap;
                    break;

                case Scope.DisplayType.Single:
                    // 1ch表示
                    WriteSingleResultEyeBitmap(channel, 
                        Result[channel].ResultEyeBitmap[this[channel].DisplayEqualizerWaveform],
                        this[channel].DisplayEqualizerWaveform);

                    // The cloned bitmap is the one just written, indexed by the channel's own
                    // DisplayEqualizerWaveform, so the equalizer-on or equalizer-off image is
                    // returned to match the display setting.
                    bitmap = Result[channel].ResultEyeBitmap[ this[channel].DisplayEqualizerWaveform ].Clone() as Bitmap;
                    break;
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Only sets a flag; the GND bitmap is redrawn later by whatever code reads
        /// RedrawGNDBitmapRequested. CheckMeasurementStateRequest calls this on every parameter
        /// change.
        /// </summary>
        public void SetRedrawGNDBitmapRequest()
        {
            Data.RedrawGNDBitmapRequested = true;
        }

        #region ResultEyeBitmap要求/作成

        /// <summary>
        /// Overlap variant: draws channel information for every channel with its own display
        /// equalizer setting and the false flag, then the common text labelled with the active
        /// channel.
        /// </summary>
        private void WriteGNDAreaToBitmap(Bitmap bitmap)
        {
            innerWriteGNDAreaToBitmap(bitmap, (graphics, font, width, height) =>
            {
                foreach (Scope.Channel ch in Scope.ChannelArray)
                {
                    this[ ch ].DrawChannelInformation( graphics, font, width, height, this[ ch ].DisplayEqualizerWaveform, false );
                }
                this.DrawCommonInformation( graphics, this.Active.Channel, font, width, height );
            });
        }

        /// <summary>
        /// Single-channel variant: draws only the given channel with the given equalizer setting
        /// and the true flag, and labels the common text with that channel.
        /// </summary>
        private void WriteGNDAreaToBitmap(Scope.Channel channel, Bitmap bitmap, Scope.ReferenceEqualizer equalized)
        {
            innerWriteGNDAreaToBitmap( bitmap, ( graphics, font, width, height ) =>
            {
                this[ channel ].DrawChannelInformation( graphics, font, width, height, equalized, true );

                this.DrawCommonInformation( graphics, channel, font, width, height );
            } );
        }

        /// <summary>
        /// Shared wrapper that gives the drawing callback a Graphics on the bitmap, a 12-pixel
        /// Arial font and the bitmap size as floats, and disposes the Graphics and font after the
        /// callback returns.
        /// </summary>
        private void innerWriteGNDAreaToBitmap(Bitmap bitmap, Action<Graphics, Font, float, float> action)
        {
            float width = bitmap.Width;
            float height = bitmap.Height;

            using (Graphics graphics = Graphics.FromImage( bitmap ))
            {
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                using (Font font = new Font( "Arial", 12, GraphicsUnit.Pixel ))
                {
                    action.Invoke( graphics, font, width, height );
                }
            }
        }

        /// <summary>
        /// 指定したグラフィックオブジェクトに情報描画をします。
        /// </summary>
        /// <param name="graphic">グラフィクスオブジェクト</param>
        public void DrawWarningMessage(Graphics graphic, Scope.Channels channels)
        {
            // Capacity starts at 0 with a maximum of 64 characters, which bounds the combined
            // overload and clipped message.
            StringBuilder builder = new StringBuilder( 0, 64 );

            // Channel flag sets are built up with bitwise OR, so any number of channels can be
            // reported in one line.
            Scope.Channels overload = Scope.Channels.None;
            Scope.Channels clipped = Scope.Channels.None;

            foreach (Scope.Channel ch in channels.ToChannelList())
            {
                // Channels whose result does not exist are never reported. Both checks are gated
                // by ValidOverloadWarning.
                if ( Result[ch].Exists)
                {
                    if ( Data.ValidOverloadWarning && Result[ch].HasOverload )
                    {
                        overload |= ch.ToChannels();
                    }
                    if ( Data.ValidOverloadWarning && Result[ch].HasClipped )
                    {
                        clipped |= ch.ToChannels();
                    }
                }
            }
            if(overload != Scope.Channels.None)
            {
                // Channels are joined with "/", so two overloaded channels appear together inside
                // one "Overload (Ch…)" entry.
                string ov = String.Join( "/", overload.ToChannelList() );
                builder.Append(string.Format("Overload (Ch{0})",ov));
            }
            if(clipped != Scope.Channels.None)
            {
                string cl = String.Join( "/", clipped.ToChannelList() );
                // The line break goes in only when an overload line already exists, so a
                // clipped-only warning has no blank first line.
                if(builder.Length > 0)
                {
                    builder.AppendLine();
                } 
                builder.Append(string.Format("Clipped (Ch{0})",cl));
            }

            // With nothing to report, nothing is drawn at all, not even the frame.
            if(builder.Length == 0)
            {
                return;
            }
            string text = builder.ToString();

            graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graphic.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // The frame is 4/10 of the sampling width, centred, 10 px from the top and one tenth
            // of the height minus 10 tall. Integer division applies, so a width of 1000 gives
            // 1000/10*4 = 400 and X = 500 - 200 = 300.
            int warningwidth = Scope.SamplingDataSize.Width / 10 * 4;
            Rectangle warningframe = new Rectangle(Scope.SamplingDataSize.Width / 2 - warningwidth / 2, 10, warningwidth, Scope.SamplingDataSize.Height / 10-10);
            Rectangle innerRect = new Rectangle(warningframe.Location, warningframe.Size);
            // Inflate(3, 3) grows the rectangle by 3 px on every side, so the orange fill shows as
            // a 3 px border around the yellow frame.
            innerRect.Inflate(3, 3);
            graphic.FillRectangle(Brushes.Orange, innerRect);
            graphic.FillRectangle(Brushes.Yellow, warningframe);
            StringFormat strFormat = new StringFormat();
            strFormat.Alignment = StringAlignment.Center;
            strFormat.LineAlignment = StringAlignment.Center;
            // The text area starts after the warning icon's width, so the centred text does not
            // overlap the icon drawn at the frame's left edge.
            Rectangle textframe = new Rectangle(innerRect.X + SystemIcons.Warning.Width, innerRect.Y, innerRect.Width - SystemIcons.Warning.Width, innerRect.Height);


            // The text is converted to a path with style 1 at 17 units, then filled and outlined
            // in black, which makes it heavier than DrawString would.
            System.Drawing.Drawing2D.GraphicsPath textPath = new System.Drawing.Drawing2D.GraphicsPath();
            textPath.AddString(text, new FontFamily("Microsoft Sans Serif"), 1, 17.0f, textframe, strFormat );

            graphic.FillPath(Brushes.Black, textPath);
            graphic.DrawPath(Pens.Black, textPath);
            // The icon is centred vertically inside the inflated rectangle.
            graphic.DrawIcon(SystemIcons.Warning, warningframe.Location.X, innerRect.Location.Y + (innerRect.Height - SystemIcons.Warning.Height) / 2);

            return;
        }

        /// <summary>
        /// 指定したグラフィックオブジェクトに共通情報描画をします。
        /// </summary>
        /// <param name="graphics">グラフィクスオブジェクト</param>
        public void DrawCommonInformation(Graphics graphics, Scope.Channel labelChannel, Font font, float width, float height)
        {
            // The channel-math notice is right-aligned on the top edge, in channel A's base
            // waveform colour, and only when information display is on.
            if( Data.ChannelMathEnabled && Data.DisplayInformation ) {
                using( var brush = new SolidBrush( this[ Scope.Channel.A ].CurrentWaveformColor.GetBaseColor() ) ) {
                    graphics.DrawString( Information.ChannelMathEnabled, 
                        font, brush,
                        width - graphics.MeasureString( Information.ChannelMathEnabled, font ).ToSize().Width,
                        0 );
                }
            }
            if (Data.DisplayInformation)
            {
                // タイムスケール情報
                string time_MinOffset = "Min " + Information.Time_MinOffset;
                string time_MaxOffset = "Max " + Information.Time_MaxOffset;

                // Min offset goes at the bottom-left corner and Max offset at the bottom-right.
                // Each one's measured height lifts it exactly off the bottom edge.
                var measureSize = graphics.MeasureString(time_MinOffset, font).ToSize();

                graphics.DrawString(time_MinOffset, font, Brushes.White, 0, height - measureSize.Height);

                measureSize = graphics.MeasureString(time_MaxOffset, font).ToSize();

                graphics.DrawString(time_MaxOffset, font, Brushes.White, width - measureSize.Width, height - measureSize.Height);

                var transferWidth = graphics.MeasureString(Information.BitRate, font).ToSize();

                // The bit rate sits one Max-offset height plus its own height plus 3 px above the
                // bottom. The time scale reuses this Y on the left so the two line up.
                float bitRate_Y = height - measureSize.Height - transferWidth.Height - 3;

                graphics.DrawString(Information.BitRate, font, Brushes.White, width - transferWidth.Width - 5, bitRate_Y);

                //Time Scale
                graphics.DrawString( Information.Time_Scale, font, Brushes.White, 0, bitRate_Y );

                // PrecisionTrigger情報
                measureSize = graphics.MeasureString(Information.PrecisionTriggerStatus, font).ToSize();

                // The precision trigger status sits three of its own text heights plus 6 px above
                // the bottom, right-aligned with the same 5 px margin as the bit rate.
                graphics.DrawString(Information.PrecisionTriggerStatus, font, Brushes.White, width - measureSize.Width - 5, height - measureSize.Height - measureSize.Height - measureSize.Height - 6);
            }

            // ユーザーラベル
            using (var userBrush = new SolidBrush(Color.FromArgb(139, 238, 139)))
            {
                RectangleF rectF;
                // With information shown, the label box is fixed at x = 180, 96 px wide and full
                // height, so long labels wrap inside it. Otherwise the label goes at the channel's
                // own position and may run the full sampling width.
                if (Data.DisplayInformation) {
                    rectF = new Rectangle(180, 0, 96, Scope.SamplingDataSize.Height );
                }
                else {
                    var rectX = Data[ labelChannel ].UserLabelRectX;
                    var rectY = Data[ labelChannel ].UserLabelRectY;

                    rectF = new Rectangle(rectX, rectY, Scope.SamplingDataSize.Width, Scope.SamplingDataSize.Height );
                }
                // The two-character sequence backslash-n in the stored label is turned into a real
                // line break, which lets multi-line labels be kept as one string.
                var str = Data[ labelChannel ].UserLabelString.Replace( @"\n", Environment.NewLine );

                graphics.DrawString( str, font, userBrush, rectF );
            }
        }

        /// <summary>
        /// 指定したグラフィックオブジェクトにマーカーラインを描画をします。
        /// </summary>
        /// <param name="graphics">グラフィクスオブジェクト</param>
        public void DrawMarkerLine(Graphics graphics)
        {
            // One 2-px pen is shared by all four markers, so each branch sets its own DashStyle.
            // Marker 1 lines are solid and marker 2 lines are dashed.
            using (var p = new Pen(Color.OrangeRed))
            {
                p.Width = 2;
                if (Data.MarkerEnabledX1)
                {
                    var x = Data.MarkerX1Pixel;
                    p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    // X markers are vertical lines spanning the full sampling height. Y markers
                    // below are horizontal lines spanning the full width.
                    graphics.DrawLine(p, (float)x, 0, (float)x, Scope.SamplingDataSize.Height);
                }
                if (Data.MarkerEnabledX2)
                {
                    var x = Data.MarkerX2Pixel;
                    p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    graphics.DrawLine(p, (float)x, 0, (float)x, Scope.SamplingDataSize.Height);
                }
                if (Data.MarkerEnabledY1)
                {
                    p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    graphics.DrawLine(p, 0, Data.MarkerY1Pixel, Scope.SamplingDataSize.Width, Data.MarkerY1Pixel);
                }
                if (Data.MarkerEnabledY2)
                {
                    p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    graphics.DrawLine(p, 0, Data.MarkerY2Pixel, Scope.SamplingDataSize.Width, Data.MarkerY2Pixel);
                }
            }
        }

        /// <summary>
        /// シンクアウト端子選択からシンクパターンのチャンネル番号を割り出す
        /// </summary>
        public int GetPPGPatternSyncChannelNumber(int syncOutput)
        {
            // Accepts 3 through 6 and maps them to 1 through 4 by subtracting 2. For example, 5
            // gives 5 - 3 + 1 = 3. Any other input returns 0.
            int sync1 = 3;
            int sync4 = 6;
            // 1~4の数字選択時
            if (syncOutput >= sync1 && syncOutput <= sync4)
            {
                return (syncOutput - sync1 + 1);
            }
            return 0;
        }

        /// <summary>
        /// 設定された値を一番近いトポロジーから取得
        /// </summary>
        /// <param name="numberofEdge">設定エッジ数値</param>
        /// <returns>入力値に最も近いトポロジー値</returns>
        public ushort RoundOffDetectParamater(ushort numberofEdge)
        {
            // Entries are ascending. An exact match stops the scan at once; otherwise the entry
            // with the smallest absolute difference wins.
            ushort[] topologyTable = { 1, 2, 4, 5, 8, 10, 15, 16, 18, 20, 24, 25, 30, 32, 35, 36, 40, 45, 48, 50, 55, 64, 66, 80 };
            ushort kai = 99;
            ushort temp = 0;

            for( ushort i = 0 ; i < topologyTable.Length; i++ )
            {
                if( (numberofEdge - topologyTable[i]) == 0)
                {
                    temp = i;
                    break;
                }
                else if (Math.Abs(numberofEdge - topologyTable[i]) < kai)
                {
                    temp = i;
                    kai = (ushort)Math.Abs(numberofEdge - topologyTable[i]);
                }
            }
            return topologyTable[temp];
        }

        #endregion

        #region Jitter Host Update

        /// <summary>
        /// サンプル数をセットする
        /// </summary>
        public long JitterTotalSampleCount { get; set; }
        /// <summary>
        /// 波形数をセットする
        /// </summary>
        public int JitterTotalWaveformCount { get; set; }
        /// <summary>
        /// 経過時間をセットする
        /// </summary>
        public double JitterElapsed { get; set; }
        /// <summary>
        /// パターン数をセットする
        /// </summary>
        public long JitterTotalPatternCount { get; set; }
        /// <summary>
        /// 積分方式をセットする
        /// </summary>
        public Scope.AccumulationType JitterAccumulationType { get; set; }
        /// <summary>
        /// サンプル制限値をセットする
        /// </summary>
        public Scope.SamplingLimitType JitterSamplingLimitType { get; set; }

        #endregion

        #region Status

        /// <summary>
        /// True when at least one channel's state has SamplingRunning set; false for an empty
        /// array.
        /// </summary>
        public bool Running =>
            Data.RunningState.Any( state => state.HasFlag( Scope.RunningStateFlags.SamplingRunning ) );

        /// <summary>
        /// Unlike Running, this reads each channel model's own Running flag and returns those
        /// channels as one combined flag set.
        /// </summary>
        public Scope.Channels MultiMeasurementChannels
        {
            get
            {
                Scope.Channels res = Scope.Channels.None;
                foreach (Scope.Channel ch in Scope.ChannelArray)
                {
                    if (this[ ch ].Running)
                    {
                        res |= ch.ToChannels();
                    }
                }

                return res;
            }
        }

        public void ClearResults()
        {
            // Clearing happens under MeasurementLock so measurement code that takes the same lock
            // does not see half-cleared results.
            ScopeUtility.ExecuteActionWithLock(Data.MeasurementLock, () =>
            {
                foreach (Scope.Channel ch in Scope.ChannelArray)
                {
                    this.Result[ ch ].Clear();
                }

                // Jitter graph data is cleared only when the jitter sampling mode option is set.
                if (ScopeOptionManager.Instance.IsSettingSamplingModeJitter)
                {
                    Data.JitterGraphManager.ClearData();
                }
            } );
        }

        #endregion

        #region MeasurementStateRequest

        public void UpdateMeasurementStateRequest(Scope.Channels targetChannels, Scope.MeasurementStateRequest request)
        {
            lock (Data.MeasurementStateRequestLock)
            {
                // An AllChannels request goes into the global request word. Any other set is split
                // per channel, and channels that do not exist are skipped. Requests are ORed, so
                // they build up until consumed.
                if (targetChannels == Scope.Channels.AllChannels)
                {
                    Data.MeasurementStateRequest |= request;
                }
                else
                {
                    foreach (Scope.Channel targetChannel in targetChannels.ToChannelList())
                    {
                        if (Data[ targetChannel ].Exist)
                        {
                            Data[ targetChannel ].MeasurementStateRequest |= request;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works on a clone of Data.RunningState and returns the new array instead of storing it,
        /// so the caller applies it later, such as through UpdateRunHoldState. The out values
        /// report which hardware needs reprogramming and which channels need redrawing.
        /// </summary>
        public Scope.RunningStateFlags[] CheckMeasurementStateRequest(MeasurementData data, out bool isUpdateHardwareAll, out bool[] isUpdateHardware, out Scope.Channels updateDrawChannels)
        {
            Scope.RunningStateFlags[] _runningState = Data.RunningState.Clone() as Scope.RunningStateFlags[];
            isUpdateHardwareAll = false;
            isUpdateHardware = new bool[Scope.ChannelArray.Length];
            updateDrawChannels = Scope.Channels.None;
            bool initializeBaseParameterComplete = false;

            // A global parameter change while something is already sampling forces a full hardware
            // update.
            if(Running && Data.MeasurementStateRequest.HasFlag( Scope.MeasurementStateRequest.ParamChangedRequest ))
            {
                isUpdateHardwareAll = true;
            }

            foreach (Scope.Channel ch in Scope.ChannelArray)
            {
                if (!Data[ ch ].Exist)
                {
                    continue;
                }
                Scope.MeasurementStateRequest state = this[ ch ].CompareMeasurementStateRequest;
                if (!Data[ ch ].Enabled)
                {
                    // A disabled channel can still be held or cleared, but it never starts
                    // running.
                    state &= ~Scope.MeasurementStateRequest.RunRequest;
                }
                if (state == Scope.MeasurementStateRequest.None)
                {
                    continue;
                }

                // A channel that is already sampling drops every reuse flag, so reuse replay
                // cannot start or finish while live data is arriving.
                if( this[ ch ].Running )
                {
                    state &= ~Scope.MeasurementStateRequest.ReuseSamplingRequest;
                    state &= ~Scope.MeasurementStateRequest.StopReuseSamplingRequest;
                    state &= ~Scope.MeasurementStateRequest.ReuseSamplingComplete;
                }

                // Base parameters are shared, so they are initialised at most once per call, by
                // the first channel carrying a parameter change or run request.
                if (!initializeBaseParameterComplete)
                {
                    if (state.HasFlag( Scope.MeasurementStateRequest.ParamChangedRequest ) || state.HasFlag( Scope.MeasurementStateRequest.RunRequest ))
                    {
                        // Acquiring and releasing the lock with an empty body waits until any
                        // thread currently holding the sampling buffer lock has let it go before
                        // parameters are reinitialised.
                        lock (Data.ReadSamplingBufferLock)
                        {
                        }
                        if (this.Any( m => m.IsMeasurementDeembeddingEqulizer ))
                        {
                            // De-embedding taps for every de-embedding slot are recalculated from
                            // the data rate scaled by 8 * 1000, but only if some channel measures
                            // with the de-embedding equalizer.
                            var dataRate = Data.DataRate * 8L * 1000L;

                            foreach (var num in Enum.GetValues( typeof( Scope.DeEmbeddingNumber ) ).Cast<Scope.DeEmbeddingNumber>())
                            {
                                this.Data[ num ].DeEmbedding.UpdateTaps( dataRate, this.Data[ num ].DeEmbeddingMode );
                            }
                        }
                        data.InitializeBaseParameter(this);
                        initializeBaseParameterComplete = true;
                    }
                    // Because && binds tighter than ||, this reads (parameter change and running)
                    // or run request. It is evaluated only until base initialisation has happened
                    // in this call, including the channel that just performed it.
                    if (state.HasFlag(Scope.MeasurementStateRequest.ParamChangedRequest) && this.Running || state.HasFlag(Scope.MeasurementStateRequest.RunRequest))
                    {
                        Data.EventStatusHistory = Scope.EventBits.None;
                    }
                }

                // The pending reuse queue limit is copied into the measurement data on every pass
                // for an active channel, whatever the request.
                data[ ch ].ReuseSamplinDataQueueMaxCount = this.Data[ ch ].ReuseSamplinDataQueueMaxCount_Next;

                if (state.HasFlag(Scope.MeasurementStateRequest.ParamChangedRequest) ||
                    state.HasFlag(Scope.MeasurementStateRequest.RunRequest) ||
                    state.HasFlag(Scope.MeasurementStateRequest.ReuseSamplingRequest))
                {
                    data[ ch ].InitializeParameter(this[ ch ]);
                }

                if (state.HasFlag(Scope.MeasurementStateRequest.ParamChangedRequest) ||
                    state.HasFlag(Scope.MeasurementStateRequest.ClearRequest) ||
                    state.HasFlag(Scope.MeasurementStateRequest.RunRequest) ||
                    state.HasFlag(Scope.MeasurementStateRequest.StopReuseSamplingRequest))
                {
                    // Pending sampling data is moved back to the reuse queue rather than
                    // discarded, so it can be replayed later. Locks are nested in the same order
                    // as in ReuseSamplingRequest: the wait queue first, then the reuse lock.
                    var samplingDataQueue = Result[ ch ].WaitExecuteSamplingDataQueue;
                    lock (samplingDataQueue)
                    {
                        lock (Result[ ch ].ReuseSamplingDataQueueLock)
                        {
                            while (Result[ ch ].WaitExecuteSamplingDataQueue.Count > 0)
                            {
                                var temp = Result[ ch ].WaitExecuteSamplingDataQueue.Dequeue();
                                Result[ ch ].ReuseFilterdSamplingDataQueue.Enqueue( temp );
                            }
                        }
                        _runningState[ (int)ch ] &= ~Scope.RunningStateFlags.ReuseSamplingProcessing;
                    }
                }
                // Run and Hold are applied in this order, so a request carrying both leaves the
                // channel stopped.
                if (state.HasFlag(Scope.MeasurementStateRequest.RunRequest)) {
                    _runningState[ (int)ch ] |= Scope.RunningStateFlags.SamplingRunning;
                }
                if (state.HasFlag(Scope.MeasurementStateRequest.HoldRequest)) {
                    _runningState[ (int)ch ] &= ~Scope.RunningStateFlags.SamplingRunning;
                }

                if (state.HasFlag(Scope.MeasurementStateRequest.HoldRequest))
                {
                    // Hold and Clear both drop queued remote data and unread data, so stale
                    // acquisitions are not processed after the state change.
                    Result[ ch ].ClearRemoteQueue();
                    data[ ch ].ReadDataQueue.Clear();
                }
                if (state.HasFlag(Scope.MeasurementStateRequest.ClearRequest))
                {
                    Result[ ch ].ClearRemoteQueue();
                    data[ ch ].ReadDataQueue.Clear();

                    // During advanced jitter measurement, results and jitter graphs are kept and
                    // no redraw is requested. The host buffer and sampling queue are still cleared
                    // below.
                    if( ! this.AdvancedJitterMeasuring() ) {
                        if( Data.JitterInstalled ) {
                            // ジッタ情報なければ処理を飛ばす
                            Data.JitterGraphManager.ClearData( ch );
                        }
                        Result[ ch ].Clear();
                        Result[ ch ].DrawRequested = true;
                        updateDrawChannels |= ch.ToChannels();
                    }

                    // The host buffer is kept only for a stopped channel whose clear comes
                    // together with a reuse request. For example, Clear plus ReuseSampling on a
                    // held channel keeps the buffer so the replay has data, while every other
                    // combination clears it.
                    bool isClearHostBuffer;
                    if( this[ ch ].Running ) {
                        isClearHostBuffer = true;
                    }
                    else if( state.HasFlag( Scope.MeasurementStateRequest.ReuseSamplingRequest ) ) { // リユース開始
                        isClearHostBuffer = false;
                    }
                    else if( state.HasFlag( Scope.MeasurementStateRequest.ParamChangedRequest ) ) {
                        isClearHostBuffer = true;
                    }
                    else {
                        isClearHostBuffer = true;
                    }

                    Result[ ch ].ClearSamplingQueue( isClearHostBuffer );
                    data[ ch ].Clear(isClearHostBuffer);
                    // Copying results after the clear publishes the emptied measurement state to
                    // the result object used for drawing.
                    data[ ch ].CopyResults(Result[ ch ]);

                    if (isClearHostBuffer) {
                        _runningState[ (int)ch ] &= ~Scope.RunningStateFlags.ReuseSamplingProcessing;
                    }
                }

                if (state.HasFlag(Scope.MeasurementStateRequest.HoldRequest))
                {
                    // A channel held after a limit stop has that flag reset, and a mask position
                    // update is requested.
                    if(data[ ch ].IsLimitStopped)
                    {
                        data[ ch ].IsLimitStopped = false;
                        Result[ ch ].MaskPositionUpdateRequested = true;
                    }
                    // 停止時は、一旦停止してから1ピクセルDB更新処理を回す
                    data[ ch ].LimitTimer.Stop();
                    // A pending last pixel-DB update is published now, because the throttled path
                    // in UpdateDrawRequestedTime would otherwise wait. If none is pending, only
                    // the elapsed time is copied.
                    if(data[ ch ].LastPixelDBUpdate)
                    {
                        data[ ch ].LastPixelDBUpdate = false;
                        data[ ch ].CopyResults( Result[ ch ] );
                    }
                    else
                    {
                        Result[ ch ].Elapsed = data[ ch ].LimitElapsed;
                    }

                    // Only an actual change in this channel's running flags makes the hold request
                    // a redraw.
                    if (_runningState[ (int)ch ] != Data.RunningState[ (int)ch ])
                    {
                        Result[ ch ].DrawRequested = true;
                        updateDrawChannels |= ch.ToChannels();
                    }
                }

                if (state.HasFlag(Scope.MeasurementStateRequest.ParamChangedRequest))
                {
                    SetRedrawGNDBitmapRequest();
                    // Hardware is updated only for channels that will be running. If nothing runs
                    // yet but this channel will, a full hardware update is flagged as well.
                    bool run = _runningState[ (int)ch ].HasFlag( Scope.RunningStateFlags.SamplingRunning );
                    if( ! this.Running && run )
                    {
                        isUpdateHardwareAll = true;
                    }
                    if (run)
                    {
                        isUpdateHardware[ (int)ch ] = true;
                    }
                }
                if( state.HasFlag( Scope.MeasurementStateRequest.ReuseSamplingRequest ) )
                {
                    if( this.ReuseSamplingRequest( data, state, ch ) )
                    {
                        _runningState[ (int)ch ] |= Scope.RunningStateFlags.ReuseSamplingProcessing;
                        // An accepted reuse request removes the channel from the redraw set, which
                        // cancels a redraw that the clear step above may have requested for it.
                        updateDrawChannels &= ~ch.ToChannels();
                    }
                }
                if( state.HasFlag( Scope.MeasurementStateRequest.ReuseSamplingComplete ) )
                {
                    var samplingDataQueue = Result[ ch ].WaitExecuteSamplingDataQueue;
                    lock (samplingDataQueue)
                    {
                        // Reuse counts as finished only once the wait queue is empty. If queued
                        // data remains, the processing flag stays set and the check repeats on a
                        // later request.
                        if( Result[ ch ].WaitExecuteSamplingDataQueue.Count == 0 )
                        {
                            _runningState[ (int)ch ] &= ~Scope.RunningStateFlags.ReuseSamplingProcessing;
                            data[ ch ].CopyResults( Result[ ch ] );
                            Result[ ch ].DrawRequested = true;
                            updateDrawChannels |= ch.ToChannels();
                        }
                    }
                }
                if( Data.JitterInstalled && Data.SamplingModeUI == Scope.SamplingModeUI.Jitter )
                {
                    // For PAM4 channels in jitter mode, clearing or changing parameters sets the
                    // channel's TJ histogram and bathtub graphs to their not-measuring display.
                    if( Data[ ch ].SignalType.IsPAM4() )
                    {
                        if( state.HasFlag( Scope.MeasurementStateRequest.ClearRequest ) ||
                            state.HasFlag( Scope.MeasurementStateRequest.ParamChangedRequest ) )
                        {
                            Data.JitterGraphTbl[ ch.ToTjHistogramChannel() ].GraphControl.ShowNotMeasuring( true );
                            Data.JitterGraphTbl[ ch.ToBathtubChannel() ].GraphControl.ShowNotMeasuring( true );
                        }
                    }
                }
            }

            return _runningState;
        }

        /// <summary>
        /// リユースサンプリング受付
        /// </summary>
        public bool ReuseSamplingRequest(MeasurementData data, Scope.MeasurementStateRequest request, Scope.Channel channel)
        {
            // Returns false without touching any queue while the wait state is running or when
            // there is nothing to replay.
            bool res = false;
            if (Data.WaitStateString.IsRunning)
            {
                return res;
            }
            lock (Result[ channel ].WaitExecuteSamplingDataQueue)
            {
                lock (Result[ channel ].ReuseSamplingDataQueueLock)
                {
                    if (Result[ channel ].ReuseFilterdSamplingDataQueue.Count > 0)
                    {
                        foreach (ConvertSamplingData cd in Result[ channel ].ReuseFilterdSamplingDataQueue)
                        {
                            // Unless ReuseFilteredDataFlag is requested, each item's filtered data
                            // is set to null before requeueing.
                            if (!request.HasFlag(Scope.MeasurementStateRequest.ReuseFilteredDataFlag))
                            {
                                cd.FilteredData = null;
                            }
                            Result[ channel ].WaitExecuteSamplingDataQueue.Enqueue(cd);
                        }

                        // Peek returns the oldest item, so the stopped time first covers the span
                        // from the oldest queued item's MakeTime to ExecuteTimestamp. The gap
                        // between ExecuteTimestamp and BackExecuteTimestamp is then added.
                        data[ channel ].LimitStoppedTime = data[ channel ].ExecuteTimestamp - Result[ channel ].ReuseFilterdSamplingDataQueue.Peek().MakeTime;
                        //リミットストップで止まっていた時間
                        data[ channel ].LimitStoppedTime += data[ channel ].ExecuteTimestamp - data[ channel ].BackExecuteTimestamp;

                        res = true;
                        // Clearing after the loop keeps the queue intact while it is enumerated
                        // and while Peek reads it above.
                        Result[ channel ].ReuseFilterdSamplingDataQueue.Clear();
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// 測定状態更新
        /// </summary>
        public void UpdateRunHoldState(Scope.RunningStateFlags[] runningState)
        {
            // Running reads Data.RunningState, so it must be captured before the assignment at the
            // end of this method.
            bool prevRunning = Running;

            if (! prevRunning)
            {
                // 停止から再開
                if (runningState.Any( state => state.HasFlag( Scope.RunningStateFlags.SamplingRunning ) ) &&
                    !Data.AdvancedJitterRunning)
                {
                    // The shared DB4 status bit is set when sampling starts from a fully stopped
                    // state and cleared only when every channel has stopped. Neither change is
                    // made while advanced jitter is running.
                    AppMngWrapper.AmIfSetSharedStatusBit( Data.Module, AppMngWrapper.StatusBit.DB4, true );
                }
            }

            if( prevRunning ) {
                // 再開から停止へ
                if( runningState.All( state => ! state.HasFlag( Scope.RunningStateFlags.SamplingRunning ) ) &&
                    !Data.AdvancedJitterRunning)
                {
                    AppMngWrapper.AmIfSetSharedStatusBit( Data.Module, AppMngWrapper.StatusBit.DB4, false );
                }
            }

            // Storing the array is what makes the result of CheckMeasurementStateRequest take
            // effect.
            Data.RunningState = runningState;
        }

        /// <summary>
        /// 描画要求時刻を更新
        /// </summary>
        public void UpdateDrawRequestedTime(MeasurementData data, Scope.Channel channel, DateTime nowTime)
        {
            // Nothing happens unless a pixel-DB update is pending. Results are then published no
            // more often than DrawRequestTimeSpan, except that before the first completed
            // measurement each update goes out at once.
            if (data[ channel ].LastPixelDBUpdate)
            {
                //最後のサンプリングの結果は、描画間隔を待たずに反映
                if (nowTime - data[ channel ].LastDrawRequestTime >= data[ channel ].DrawRequestTimeSpan || !Result[ channel ].FirstMeasurementCompleted)
                {
                    data[ channel ].LastPixelDBUpdate = false;
                    data[ channel ].LastDrawRequestTime = nowTime;
                    data[ channel ].CopyResults(Result[ channel ]);
                    Result[ channel ].DrawRequested = true;
                }
            }
        }

        public Scope.Channels GetDrawRequestedChannels(DateTime nowTime)
        {
            // Channels still waiting for their first completed measurement take priority and are
            // all returned together.
            Scope.Channels updateAll = Scope.Channels.None;
            Scope.Channels updateUsually = Scope.Channels.None;

            Scope.Channels updatePAM4 = Scope.Channels.None;
            TimeSpan span1 = new TimeSpan();
            TimeSpan span2 = new TimeSpan();

            foreach (Scope.Channel ch in Scope.ChannelArray)
            {
                if( Result[ ch ].DrawRequested )
                {
                    // span is how long the channel has waited since it was last drawn. The longest
                    // wait is tracked separately for ordinary channels and for PAM4 equalizer
                    // channels.
                    TimeSpan span = nowTime - Result[ ch ].LastDrawTime;
                    if( ! Result[ ch ].FirstMeasurementCompleted )
                    {
                        updateAll |= ch.ToChannels();
                    }
                    else if( ! Data.IsMeasurePAM4Equalizer( ch ) )
                    {
                        if( span > span1 )
                        {
                            span1 = span;
                        }
                        updateUsually |= ch.ToChannels();
                    }
                    else
                    {
                        if( span > span2 )
                        {
                            span2 = span;
                            // Only the single longest-waiting PAM4 equalizer channel is kept,
                            // whereas ordinary channels are all collected.
                            updatePAM4 = ch.ToChannels();
                        }
                    }
                }
            }
            if( updateAll != Scope.Channels.None ) {
                return updateAll;
            }
            // The group with the longer maximum wait is returned, and ties go to ordinary
            // channels. For example, ordinary waits of 30 and 50 ms against a PAM4 wait of 40 ms
            // return both ordinary channels. With no requests at all the result is None.
            if (span2 > span1)
            {
                return updatePAM4;
            }
            return updateUsually;
        }

        #endregion
        #endregion
    }
}
