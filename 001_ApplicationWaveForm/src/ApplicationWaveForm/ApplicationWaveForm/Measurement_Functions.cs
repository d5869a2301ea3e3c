/*
 * Pattern-correlated jitter is estimated from time-interval-error samples, and the residual jitter
 * is split out into a spectrum and a histogram. CalcDdj accumulates each sample into running
 * per-position sums in presenter.Model.Data (psDdj, psDdjNum) and averages them. It can optionally
 * reshape the average through FFT-domain high-pass and low-pass masks, then folds repeated pattern
 * periods together in CreateDdjGraph. CalcIsiDcd turns a per-position average into peak-to-peak,
 * slope-group and edge-spacing figures and hands three result sets to graph table entry 7.
 * CalcRjpj subtracts the per-position average from each sample, and SeparateRjpj transforms and
 * histograms that residual into cumulative counts kept in the shared model. Throughout, a psSlope
 * value of 9999 marks a pattern position with no edge, and such positions are skipped or carry
 * 9999 themselves.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;

using static ApplicationWaveForm.Scope;

namespace ApplicationWaveForm
{
    static partial class MeasurementFunctions
    {
        /// <summary>
        /// Works in place: pdDdjaverage is filled with the per-position average and then rewritten
        /// by the optional filter stage and the period folding. The running sums in psDdj and
        /// psDdjNum are never cleared here, so every call adds onto totals from earlier calls.
        /// </summary>
        private static void CalcDdj(double[] pdTie,double[] pdDdjaverage,long lDatalen,long lPatternlen,int nCalcKind, ScopePresenter presenter)
        {
            int nWavnum;
            int j;
	        int nWaveKind;
	        double quadsum=0;
	        long lIndex;
	        
            // Holds a masked copy of the average for the smoothing pass, so the filtered length
            // must not exceed 32768.
            double[] dFilter1 = new double[32768];

	        // Sample n lands at absolute slot psBitIndex + n, with no wrap by pattern length, so
	        // psDdj and psDdjNum must hold at least psBitIndex + lDatalen entries.
	        for(nWavnum = 0;nWavnum < lDatalen;nWavnum++){
		        lIndex = ((long)presenter.Model.Data.psBitIndex + nWavnum);
		        presenter.Model.Data.psDdj [lIndex] += pdTie [nWavnum];
		        presenter.Model.Data.psDdjNum [lIndex]++;
	        }

	        // Kind 1 divides every slot by the single measurement count psMestimes rather than by
	        // its own hit count, and covers lDatalen slots starting from slot 0.
	        if(nCalcKind == 1){
		        for (nWavnum = 0; nWavnum < lDatalen; nWavnum++) {
		            pdDdjaverage[nWavnum] = presenter.Model.Data.psDdj[nWavnum] / presenter.Model.Data.psMestimes;
		        }
	        }
	        else{
		        // Any other kind averages each of the first lPatternlen slots by its own hit
		        // count; a slot never hit gets 0, which avoids a division by zero.
		        for(nWavnum = 0;nWavnum < lPatternlen;nWavnum++){
			        if(presenter.Model.Data.psDdjNum[nWavnum] != 0) {
				        pdDdjaverage[nWavnum] = presenter.Model.Data.psDdj[nWavnum] / presenter.Model.Data.psDdjNum[nWavnum];
			        }
			        else {
				        pdDdjaverage[nWavnum] = 0;
			        }
		        }
	        }
	        // Only this branch applies filtering; without it, the plain average goes straight to
	        // the folding step.
	        if (presenter.Model.Data.AdvancedPDJMeasurement == true){
	            long lDdjDatalen = 0;
	            // Kind 2 filters one pattern length; kind 1 and any other kind filter the full
	            // data length.
	            if (nCalcKind == 1) {
	                lDdjDatalen = lDatalen;
	            }
	            else if (nCalcKind == 2) {
	                lDdjDatalen = lPatternlen;
	            }
	            else {
	                lDdjDatalen = lDatalen;
	            }

	            // Every buffer here is sized to the filtered length, which also sets the FFT
	            // length used below.
	            double[] dAmpR = new double[lDdjDatalen];
	            double[] dAmpI = new double[lDdjDatalen];
	            double[] dAmp = new double[lDdjDatalen];
	            double[] dDdjBuf = new double[lDdjDatalen];
	            double[] dJitterFilterBuf = new double[lDdjDatalen];
	            double[] dDdjFilterBuf = new double[lDdjDatalen];

	            for (j = 0; j < lDdjDatalen; j++) {
		            dAmpR[j] = 0;
		            dAmpI[j] = 0;
		            dAmp[j] = 0;
	            }

	            // The sampling rate for the filter masks is the configured bitrate scaled by 1000,
	            // and it also fixes the frequency spacing of the mask bins.
	            double dJitterFilterSamplingFreq = presenter.Model.Data.JitterParam.PrmJitBitrate*1000;
	            double dHighCutOff = 0;
	            double dLowCutOff  = 0;
                // Looks up a (high cut-off, low cut-off) pair from the standard and filter type. A
                // 0 cut-off turns that mask into all ones, so pairs of 0/0, or a standard not
                // listed, leave the data unfiltered.
                switch (presenter.Model.Data.AdvancedPDJStandard) {
                    case Scope.PDJStandardType.STM_0:
                        switch (presenter.Model.Data.AdvancedPDJFilter) {
                            case Scope.PDJFilterType.LP:
                                dHighCutOff = 0;
                                dLowCutOff = 400 * 1000;
                                break;
                            case Scope.PDJFilterType.HP0_LP:
                                dHighCutOff = 10;
                                dLowCutOff = 400 * 1000;
                                break;
                            case Scope.PDJFilterType.HP1_LP:
                                dHighCutOff = 100;
                                dLowCutOff = 400 * 1000;
                                break;
                            case Scope.PDJFilterType.HP1Dash_LP:
                                dHighCutOff = 0;
                                dLowCutOff = 0;
                                break;
                            case Scope.PDJFilterType.HP2_LP:
                                dHighCutOff = 20 * 1000;
                                dLowCutOff = 400 * 1000;
                                break;
                            case Scope.PDJFilterType.HP_LP:
                                dHighCutOff = 12000;
                                dLowCutOff = 400 * 1000;
                                break;
                            case Scope.PDJFilterType.HPDash_LP:
                                dHighCutOff = 0;
                                dLowCutOff = 0;
                                break;
                            case Scope.PDJFilterType.LPDash:
                                dHighCutOff = 0;
                                dLowCutOff = 0;
                                break;
                            case Scope.PDJFilterType.HP0_LPDash:
                                dHighCutOff = 0;
                                dLowCutOff = 0;
                                break;
                        }//switch (presenter.Model.Data.AdvancedPDJFilter)
                        break;
                    case Scope.PDJStandardType.STM_1:
                        switch (presenter.Model.Data.AdvancedPDJFilter) {
                            case Scope.PDJFilterType.LP:
                                dHighCutOff = 0;
                                dLowCutOff = 1300 * 1000;
                                break;
                            case Scope.PDJFilterType.HP0_LP:
                                dHighCutOff = 10;
                                dLowCutOff = 1300 * 1000;
                                break;
                            case Scope.PDJFilterType.HP1_LP:
                                dHighCutOff = 500;
                                dLowCutOff = 1300 * 1000;
                                break;
                            case Scope.PDJFilterType.HP1Dash_LP:
                                dHighCutOff = 0;
                                dLowCutOff = 0;
                                break;
                            case Scope.PDJFilterType.HP2_LP:
                                dHighCutOff = 65 * 1000;
                                dLowCutOff = 1300 * 1000;
                                break;
                            case Scope.PDJFilterType.HP_LP:
                                dHighCutOff = 12000;
                                dLowCutOff = 1300 * 1000;
                                break;
                            case Scope.PDJFilterType.HPDash_LP:
                                dHighCutOff = 0;
                                dLowCutOff = 0;
                                break;
                            case Scope.PDJFilterType.LPDash:
                                dHighCutOff = 0;
                                dLowCutOff = 500;
                                break;
                            case Scope.PDJFilterType.HP0_LPDash:
                                dHighCutOff = 10;
                                dLowCutOff = 500;
                                break;
                        }//switch (presenter.Model.Data.AdvancedPDJFilter)
                        break;
                    case Scope.PDJStandardType.STM_4:
                        switch (presenter.Model.Data.AdvancedPDJFilter) {
                            case Scope.PDJFilterType.LP:
                                dHighCutOff = 0;
                                dLowCutOff = 5000 * 1000;
                                break;
                            case Scope.PDJFilterType.HP0_LP:
                                dHighCutOff = 10;
                                dLowCutOff = 5000 * 1000;
                                break;
                            case Scope.PDJFilterType.HP1_LP:
                                dHighCutOff = 1000;
                                dLowCutOff = 5000 * 1000;
                                break;
                            case Scope.PDJFilterType.HP1Dash_LP:
                                dHighCutOff = 0;
                                dLowCutOff = 0;
                                break;
                            case Scope.PDJFilterType.HP2_LP:
                                dHighCutOff = 250 * 1000;
                                dLowCutOff = 5000 * 1000;
                                break;
                            case Scope.PDJFilterType.HP_LP:
                                dHighCutOff = 12000;
                                dLowCutOff = 5000 * 1000;
                                break;
                            case Scope.PDJFilterType.HPDash_LP:
                                dHighCutOff = 0;
                                dLowCutOff = 0;
                                break;
                            case Scope.PDJFilterType.LPDash:
                                dHighCutOff = 0;
                                dLowCutOff = 1000;
                                break;
                            case Scope.PDJFilterType.HP0_LPDash:
                                dHighCutOff = 10;
                                dLowCutOff = 1000;
                                break;
                        }//switch (presenter.Model.Data.AdvancedPDJFilter)
                        break;
                    case Scope.PDJStandardType.STM_16:
                        switch (presenter.Model.Data.AdvancedPDJFilter) {
                            case Scope.PDJFilterType.LP:
                                dHighCutOff = 0;
                                dLowCutOff = 20000 * 1000;
                                break;
                            case Scope.PDJFilterType.HP0_LP:
                                dHighCutOff = 10;
                                dLowCutOff = 20000 * 1000;
                                break;
                            case Scope.PDJFilterType.HP1_LP:
                                dHighCutOff = 5000;
                                dLowCutOff = 20000 * 1000;
                                break;
                            case Scope.PDJFilterType.HP1Dash_LP:
                                dHighCutOff = 0;
                                dLowCutOff = 0;
                                break;
                            case Scope.PDJFilterType.HP2_LP:
                                dHighCutOff = 1000 * 1000;
                                dLowCutOff = 20000 * 1000;
                                break;
                            case Scope.PDJFilterType.HP_LP:
                                dHighCutOff = 12000;
                                dLowCutOff = 20000 * 1000;
                                break;
                            case Scope.PDJFilterType.HPDash_LP:
                                dHighCutOff = 0;
                                dLowCutOff = 0;
                                break;
                            case Scope.PDJFilterType.LPDash:
                                dHighCutOff = 0;
                                dLowCutOff = 20000 * 1000;
                                break;
                            case Scope.PDJFilterType.HP0_LPDash:
                                dHighCutOff = 10;
                                dLowCutOff = 20000 * 1000;
                                break;
                        }//switch (presenter.Model.Data.AdvancedPDJFilter)
                        break;
                    case Scope.PDJStandardType.STM_64:
                        switch (presenter.Model.Data.AdvancedPDJFilter) {
                            case Scope.PDJFilterType.LP:
                                dHighCutOff = 0;
                                dLowCutOff = 80000 * 1000;
                                break;
                            case Scope.PDJFilterType.HP0_LP:
                                dHighCutOff = 10;
                                dLowCutOff = 80000 * 1000;
                                break;
                            case Scope.PDJFilterType.HP1_LP:
                                dHighCutOff = 20000;
                                dLowCutOff = 80000 * 1000;
                                break;
                            case Scope.PDJFilterType.HP1Dash_LP:
                                dHighCutOff = 10000;
                                dLowCutOff = 80000 * 1000;
                                break;
                            case Scope.PDJFilterType.HP2_LP:
                                dHighCutOff = 4000 * 1000;
                                dLowCutOff = 80000 * 1000;
                                break;
                            case Scope.PDJFilterType.HP_LP:
                                dHighCutOff = 12000;
                                dLowCutOff = 80000 * 1000;
                                break;
                            case Scope.PDJFilterType.HPDash_LP:
                                dHighCutOff = 50000;
                                dLowCutOff = 80000 * 1000;
                                break;
                            case Scope.PDJFilterType.LPDash:
                                dHighCutOff = 0;
                                dLowCutOff = 20000;
                                break;
                            case Scope.PDJFilterType.HP0_LPDash:
                                dHighCutOff = 10;
                                dLowCutOff = 20000;
                                break;
                        }//switch (presenter.Model.Data.AdvancedPDJFilter)
                        break;
                    case Scope.PDJStandardType.STM_256:
                        switch (presenter.Model.Data.AdvancedPDJFilter) {
                            case Scope.PDJFilterType.LP:
                                dHighCutOff = 0;
                                dLowCutOff = 320000 * 1000;
                                break;
                            case Scope.PDJFilterType.HP0_LP:
                                dHighCutOff = 0;
                                dLowCutOff = 0;
                                break;
                            case Scope.PDJFilterType.HP1_LP:
                                dHighCutOff = 80000;
                                dLowCutOff = 320000 * 1000;
                                break;
                            case Scope.PDJFilterType.HP1Dash_LP:
                                dHighCutOff = 20000;
                                dLowCutOff = 320000 * 1000;
                                break;
                            case Scope.PDJFilterType.HP2_LP:
                                dHighCutOff = 16000 * 1000;
                                dLowCutOff = 320000 * 1000;
                                break;
                            case Scope.PDJFilterType.HP_LP:
                                dHighCutOff = 0;
                                dLowCutOff = 0;
                                break;
                            case Scope.PDJFilterType.HPDash_LP:
                                dHighCutOff = 0;
                                dLowCutOff = 0;
                                break;
                            case Scope.PDJFilterType.LPDash:
                                dHighCutOff = 0;
                                dLowCutOff = 0;
                                break;
                            case Scope.PDJFilterType.HP0_LPDash:
                                dHighCutOff = 0;
                                dLowCutOff = 0;
                                break;
                        }//switch (presenter.Model.Data.AdvancedPDJFilter)
                        break;
                }//switch (presenter.Model.Data.AdvancedPDJStandard) 
	           
	            // Both masks are built over the same bin layout the FFT uses, so element j of each
	            // mask weights spectral bin j.
	            CalcHPF( dJitterFilterBuf ,  dJitterFilterSamplingFreq ,  dHighCutOff ,  lDdjDatalen);
	            CalcLPF( dDdjFilterBuf ,  dJitterFilterSamplingFreq ,  dLowCutOff ,  lDdjDatalen);

                // Position j maps onto the pattern by j % lPatternlen. For example, with a pattern
                // of 8 and a data length of 20, j = 13 reads psSlope[5].
                for (j = 0; j < lDdjDatalen; j++) {
		            lIndex = j % lPatternlen;

		            // dDdjBuf becomes a 1/0 edge indicator, and dFilter1 keeps the average only
		            // where an edge exists.
		            if (presenter.Model.Data.psSlope[lIndex] == 9999) {
			            dDdjBuf[j] = 0;
			            dFilter1[j] = 0;
		            }
		            else{
			            dDdjBuf[j] = 1;
			            dFilter1[j] = pdDdjaverage[j];
		            }

		            // Multiplying the two masks gives one band-pass weight per bin. At a bin
		            // sitting at both cut-offs, the weight is about 0.707 × 0.707 = 0.5.
		            dJitterFilterBuf[j] = dJitterFilterBuf[j] * dDdjFilterBuf[j];
	            }

	            long lLoopCount;
	            // The window takes at most 24 earlier samples (the counter starts at 1). When the
	            // data is shorter than 25, it covers every other sample instead, which also keeps
	            // the wrap below within range.
	            lLoopCount = 25;	       
	            if(lDdjDatalen <  lLoopCount){
		             lLoopCount =  lDdjDatalen;
	            }
	            // This is a circular average over the samples before j, excluding j itself,
	            // counting only edge positions. Because it reads dFilter1 rather than
	            // pdDdjaverage, overwriting pdDdjaverage in the same pass does not feed back into
	            // later j.
	            for (j = 0; j < lDdjDatalen; j++) {
		            quadsum=0;
		            pdDdjaverage[j]=0;
		            for (nWavnum = 1; nWavnum <  lLoopCount; nWavnum++) {
			            nWaveKind = j - nWavnum;
			            // A negative index wraps to the end. For example, with j = 2 and a length
			            // of 100, offset 5 reads index 97.
			            if (nWaveKind < 0) {
				            nWaveKind = (int)lDdjDatalen + nWaveKind;
			            }

			            quadsum += dDdjBuf[nWaveKind];
			            pdDdjaverage[j] += dFilter1[nWaveKind];
		            }
		            // quadsum is the number of edges in the window, so the result is the mean over
		            // real edges; a window with no edges yields 0.
		            if(quadsum !=0){
			            pdDdjaverage[j] = pdDdjaverage[j] / quadsum;
		            }else{
			            pdDdjaverage[j] = 0;
		            }		
	            }//for (j = 0; j < lDdjDatalen; j++) {

	       // Forward transform of the smoothed average into real and imaginary parts of the same
	       // length.
	       AppMngWrapper.fft(pdDdjaverage, dAmpR, dAmpI,(int)lDdjDatalen);

	       // Both parts are scaled by the same real weight, which changes each bin's magnitude but
	       // not its phase.
	       for (nWavnum = 0; nWavnum < lDdjDatalen; nWavnum++) {
		        dAmpR[nWavnum] = dAmpR[nWavnum] * dJitterFilterBuf[nWavnum];
		        dAmpI[nWavnum] = dAmpI[nWavnum] * dJitterFilterBuf[nWavnum];
	        }

	        // Back to the time domain; dAmp now holds the filtered jitter per position.
	        AppMngWrapper.ifft(dAmpR,dAmpI,dAmp,(int)lDdjDatalen);

	        // The filtered value is kept only at edge positions. Non-edge positions are reset to
	        // 9999 so that later peak searches skip them.
	        for (nWavnum = 0; nWavnum < lDdjDatalen; nWavnum++) {
		        lIndex =  nWavnum % lPatternlen;
		        if (presenter.Model.Data.psSlope[lIndex] != 9999.0) {
			        pdDdjaverage[nWavnum] = dAmp[nWavnum];
		        } else {
			        pdDdjaverage[nWavnum] = 9999.0;
		        }
	        }

	        }
  
	        // Runs in both paths and folds any repeated periods into the first lPatternlen
	        // entries.
	        CreateDdjGraph(pdDdjaverage,lDatalen,lPatternlen, presenter);

        }

        /// <summary>
        /// Fills pdData with a first-order high-pass magnitude, 1/sqrt(1 + (fc/f)^2), for each FFT
        /// bin.
        /// </summary>
        private static void CalcHPF(double[] pdData,double dSamplingFreq,double dHighCutOff,long lDatalen)
        {
	        long lNum;
	        double dFreq;
	        double[] dbuf = new double[lDatalen];

	        dFreq = 0;
	        
	        // Bin frequencies rise in steps of fs/n and wrap to negative once they pass fs/2. For
	        // example, with n = 8 and fs = 8000 the bins are 0, 1000, 2000, 3000, 4000, -3000,
	        // -2000, -1000.
	        for(lNum = 0; lNum < lDatalen; lNum++){
		        dbuf[lNum] = dFreq;

		        // A cut-off of 0 or below passes everything. With a positive cut-off, the DC bin
		        // is forced to 0, which removes the mean from the filtered signal.
		        if(dHighCutOff > 0.0f){
			        if(dbuf[lNum] != 0){
						// Squaring makes negative bins mirror positive ones. For example, with fc
						// = 1000, f = ±1000 gives 0.707 and f = ±3000 gives about 0.949.
						pdData[lNum] = 1 / Math.Sqrt(1 + Math.Pow(dHighCutOff / dbuf[lNum], 2));
			        }else{
				        pdData[lNum] = 0;
			        }
		        }else{
			        pdData[lNum] = 1;
		        }

		        dFreq = dFreq + (dSamplingFreq / lDatalen);

		        if(dFreq > (dSamplingFreq/2)){
			        dFreq = dFreq - dSamplingFreq;
		        }
	        }
        }

        /// <summary>
        /// Fills pdData with a low-pass magnitude of the form 1/sqrt(1 + (f/fc)^6), the third-order
        /// Butterworth shape, using the same wrapped bin frequencies as CalcHPF.
        /// </summary>
        private static void CalcLPF(double[] pdData,double dSamplingFreq,double dLowCutOff,long lDatalen)
        {
	        long lNum;
	        double dFreq;
	        double[] dbuf = new double[lDatalen];

	        dFreq = 0;
	        
	        for(lNum = 0; lNum < lDatalen; lNum++){
		        dbuf[lNum] = dFreq;

		        // A cut-off of 0 or below passes every bin unchanged.
		        if(dLowCutOff > 0){
			        // At f = fc the weight is about 0.707, and at f = 2·fc it is 1/sqrt(65), about
			        // 0.124; the even power makes ±f equal.
			        pdData[lNum] = 1 / Math.Sqrt(1 + Math.Pow(dbuf[lNum] / dLowCutOff , 6));
		        }else{
			        pdData[lNum] = 1;
		        }

		        dFreq = dFreq + (dSamplingFreq / lDatalen);
		        
		        if(dFreq > (dSamplingFreq/2)){
			        dFreq = dFreq - dSamplingFreq;
		        }
	        }
        }

        /// <summary>
        /// Averages repeated periods in place into the first lPatternlen entries. Entries beyond
        /// them are left as they were.
        /// </summary>
        private static void CreateDdjGraph(double[] pdDdjaverage,long lDatalen,long lPatternlen, ScopePresenter presenter)
        {
	        int nWavnum;
	        int nPtnnum;
	        int lBit;
	        long[] llddjnum = new long[lPatternlen];

	        // Each position starts with a count of 1, which stands for its own first-period value.
	        for(nWavnum = 0;nWavnum < lPatternlen;nWavnum++){
		        llddjnum[nWavnum]=1;
	        }

	        // With a period of 1 or less, nothing is folded and the array is unchanged.
	        if(presenter.Model.Data.psDataperiod > 1){
		        for(lBit = 1;lBit < (int)presenter.Model.Data.psDataperiod;lBit++){
			        for(nPtnnum = 0;nPtnnum < lPatternlen;nPtnnum++){
				        // Only copies that fit inside lDatalen are added. For example, with a
				        // pattern of 4, a period of 3 and a length of 10, position 0 averages
				        // entries 0, 4 and 8, while position 2 averages only entries 2 and 6.
				        if(nPtnnum + lBit * lPatternlen < lDatalen){
					        pdDdjaverage[nPtnnum] += pdDdjaverage[nPtnnum + lBit * lPatternlen];
					        llddjnum[nPtnnum]++;
				        }
			        }
		        }	
		        for(nWavnum = 0;nWavnum < lPatternlen;nWavnum++){
			        pdDdjaverage[nWavnum] = pdDdjaverage[nWavnum] / llddjnum[nWavnum];
		        }
	        }
        }

        /// <summary>
        /// Builds three result sets (all edges, positive slope, negative slope) from the first
        /// lPatternlen averaged values and passes them to graph table entry 7. It also writes the
        /// edge-spacing figure to psDDPWS[0].
        /// </summary>
        private static void CalcIsiDcd(double[] pdDdjaverage,long lDatalen,long lPatternlen,double dDjScale,double dDjOffset,long lBitIndex,long lChannel,int nCalcKind, ScopePresenter presenter)
        {
	        int nWavnum;
	        long i;
	        double uiDdjMax=0,uiDdjMin=0;
	        double uiIsiMax=0,uiIsiMin=0;
	        double uiDcdMax=0,uiDcdMin=0;
	        long uiPIndex=0,uiNIndex=0;
	        long uiPslopeIndex=0,uiNslopeIndex=0;
		
	        double uiPMax=0,uiNMax=0;
	        double uiPMin=0,uiNMin=0;
	        double uiDDdjMax=0,uiDIsiMax=0,uiDDcdMax=0;
	        double uiDiffMax=0,uiDiffMin=0;
	        long uiDdpIndex=0,uiDnIndex=0;
	        long uiDPslopeIndex=0,uiDNslopeIndex=0;

	        double dRingOccurP=0;
	        double dASlugOccurM=0;
	        long lRingOccurCnt=0;
	        long lSlugOccurCnt=0;
	        double dRing=0;
	        double[] dDdjaverage2 = new double[lPatternlen];
	        double[] dDdjaverage2Plus = new double[lPatternlen];
	        double[] dDdjaverage2Minus = new double[lPatternlen];
	        double[] ddcddiff = new double[lPatternlen];
	        double[] ddcddiffPlus = new double[lPatternlen];
	        double[] ddcddiffMinus = new double[lPatternlen];

	        double uiDdjPPWS=0;

	        // The scale and offset convert averages into display units at edge positions only;
	        // non-edge positions carry 9999 so that PeakSearch and the graph data can tell them
	        // apart.
	        for(nWavnum=0;nWavnum<lPatternlen;nWavnum++){
		        i = nWavnum % lPatternlen;

		        if(presenter.Model.Data.psSlope[i]!= 9999){
			        dDdjaverage2[nWavnum] =pdDdjaverage[nWavnum] * dDjScale + dDjOffset;
		        }else{
			        dDdjaverage2[nWavnum] = 9999.0;
		        }
	        }

	        // Kinds 0, 1 and 2 search all edges, psSlope > 0 and psSlope < 0 respectively, giving
	        // max and min for each group.
	        PeakSearch(dDdjaverage2,ref uiDdjMax,ref uiDdjMin,ref uiPIndex,ref uiNIndex,lPatternlen,lPatternlen,0, presenter);
	        PeakSearch(dDdjaverage2,ref uiIsiMax,ref uiIsiMin,ref uiPslopeIndex,ref uiNslopeIndex,lPatternlen,lPatternlen,1, presenter);
	        PeakSearch(dDdjaverage2,ref uiDcdMax,ref uiDcdMin,ref uiDPslopeIndex,ref uiDNslopeIndex,lPatternlen,lPatternlen,2, presenter);

	        // Each group's peak-to-peak is its max minus its min. For example, with a max of 0.05
	        // and a min of -0.02 the result is 0.07.
	        uiDDdjMax = uiDdjMax-uiDdjMin;
	        uiDIsiMax = uiIsiMax-uiIsiMin;
	        uiDDcdMax = uiDcdMax-uiDcdMin;

	        for(nWavnum=0;nWavnum<lPatternlen;nWavnum++){
		        ddcddiff[nWavnum]=0;

		        i = nWavnum % lPatternlen;
		        if(presenter.Model.Data.psSlope[i] != 9999){
			        // A slope of exactly 0 joins the positive group here, both in the group means
			        // and in the deviations below.
			        if(presenter.Model.Data.psSlope[i] >= 0){
				        dDdjaverage2Plus[nWavnum]=dDdjaverage2[nWavnum];
				        dDdjaverage2Minus[nWavnum]=9999;
				        dRingOccurP += dDdjaverage2[nWavnum];
				        lRingOccurCnt++;
			        } else if(presenter.Model.Data.psSlope[i] < 0){
				        dDdjaverage2Plus[nWavnum]=9999;
				        dDdjaverage2Minus[nWavnum]=dDdjaverage2[nWavnum];
				        dASlugOccurM += dDdjaverage2[nWavnum];
				        lSlugOccurCnt++;
			        }

		        }else{
			        dDdjaverage2Plus[nWavnum]=9999;
			        dDdjaverage2Minus[nWavnum]=9999;

		        }
	        }
	        // The group means are the average over positive-slope and negative-slope edges; an
	        // empty group gives 0.
	        if(lRingOccurCnt!=0) dRingOccurP = dRingOccurP / lRingOccurCnt; else dRingOccurP = 0;
	        if(lSlugOccurCnt!=0) dASlugOccurM = dASlugOccurM / lSlugOccurCnt; else dASlugOccurM = 0;

	        // dRing is the gap between the two group means. For example, with a positive mean of
	        // 0.03 and a negative mean of -0.01, dRing is 0.04.
	        dRing=Math.Abs(dRingOccurP - dASlugOccurM);

	        // Each edge is measured against its own group's mean, which takes the shift between
	        // groups out before the deviation peak-to-peak is found.
	        for(nWavnum=0;nWavnum<lPatternlen;nWavnum++){
		        i = nWavnum % lPatternlen;

		        if(presenter.Model.Data.psSlope[i] != 9999){
			        if(presenter.Model.Data.psSlope[i] >= 0){
						ddcddiff[nWavnum] = dDdjaverage2[nWavnum] - dRingOccurP;
						ddcddiffPlus[nWavnum] = dDdjaverage2[nWavnum] - dRingOccurP;
						ddcddiffMinus[nWavnum] = 0;
			        }else if(presenter.Model.Data.psSlope[i] < 0){
						ddcddiff[nWavnum] = dDdjaverage2[nWavnum] - dASlugOccurM;
						ddcddiffPlus[nWavnum] = 0;
						ddcddiffMinus[nWavnum] = dDdjaverage2[nWavnum] - dASlugOccurM;
			        }

		        }else{
			        ddcddiff[nWavnum] = 0;
			        ddcddiffPlus[nWavnum] = 0;
					ddcddiffMinus[nWavnum] = 0;
		        }
	        }

	        // The same three edge groups are searched again, now on the mean-removed deviations;
	        // the full-array search feeds dIsipp of set 0.
	        PeakSearch(ddcddiff,ref uiDiffMax, ref uiDiffMin, ref uiDdpIndex, ref uiDnIndex, lPatternlen,lPatternlen, 0, presenter);
	        PeakSearch(ddcddiffPlus,ref uiPMax, ref uiPMin, ref uiDPslopeIndex, ref uiDNslopeIndex, lPatternlen,lPatternlen, 1, presenter);
	        PeakSearch(ddcddiffMinus,ref uiNMax, ref uiNMin, ref uiDPslopeIndex, ref uiDNslopeIndex, lPatternlen,lPatternlen, 2, presenter);

	        // These peak-to-peak values become dIsipp in result sets 0, 1 and 2.
	        uiDiffMax = uiDiffMax - uiDiffMin;
	        uiPMax = uiPMax - uiPMin;
	        uiNMax = uiNMax - uiNMin;

	        // Minimum edge-spacing deviation over all edges; this is the value stored in each set
	        // and in psDDPWS[0].
	        uiDdjPPWS=CalcDDPWS(dDdjaverage2, lPatternlen, 0, presenter);
	        CalcDDPWS(dDdjaverage2, lPatternlen, 1, presenter);
	        CalcDDPWS(dDdjaverage2, lPatternlen, 2, presenter);

	        presenter.Model.Data.psDDPWS[0]=uiDdjPPWS;

	        // Each set gets 32768-entry buffers up front; the BlockCopy calls below copy
	        // lPatternlen doubles into pdJitter.
	        CDdjVsBitData[] pDdjvsbitdata = new CDdjVsBitData[3];
	        for (int didx = 0; didx < 3; didx++) {
		        pDdjvsbitdata[didx] = new CDdjVsBitData(1);
		        pDdjvsbitdata[didx].pdPattern = new double[32768];
		        pDdjvsbitdata[didx].pdJitter = new double[32768];
	        }

	        for (nWavnum = 0; nWavnum < 3; nWavnum++) {
		        pDdjvsbitdata[nWavnum].Resize(lPatternlen);
		        pDdjvsbitdata[nWavnum].dDcd = dRing;
		        pDdjvsbitdata[nWavnum].dDdpws = uiDdjPPWS;
		        pDdjvsbitdata[nWavnum].lPatternNum = presenter.Model.Data.psMespattern;
		        // The pattern rate is the bit index as a percentage of the pattern length. For
		        // example, 32 of 128 gives 25; a bit index of 0 gives 100.
		        if (lBitIndex != 0) {
			        pDdjvsbitdata[nWavnum].dPatternRate = (double)lBitIndex / (double)lPatternlen * 100;
		        } else {
			        pDdjvsbitdata[nWavnum].dPatternRate = 100;
		        }
		        pDdjvsbitdata[nWavnum].lBitLength = lPatternlen;
		        for (i = 0; i < lPatternlen; i++) {
			        pDdjvsbitdata[nWavnum].pdPattern[i] = presenter.Model.Data.psBitPattern[i];
		        }
		        // Set 0 takes the full array and whole-edge peaks. Sets 1 and 2 take the
		        // positive-only and negative-only arrays, in which other positions hold 9999.
		        if (nWavnum == 0) {
			        pDdjvsbitdata[nWavnum].dJitterMax = uiDdjMax;
			        pDdjvsbitdata[nWavnum].dJitterMin = uiDdjMin;
                    // BlockCopy counts in bytes, hence sizeof(double) × lPatternlen.
                    Buffer.BlockCopy(dDdjaverage2, 0, pDdjvsbitdata[nWavnum].pdJitter, 0, sizeof(double) * (int)lPatternlen);
			        pDdjvsbitdata[nWavnum].dDdjpp=uiDDdjMax;
			        pDdjvsbitdata[nWavnum].dIsipp=uiDiffMax;
			        pDdjvsbitdata[nWavnum].dDcd=dRing;
		        } else if (nWavnum==1) {
			        pDdjvsbitdata[nWavnum].dJitterMax = uiIsiMax;
			        pDdjvsbitdata[nWavnum].dJitterMin = uiIsiMin;
			        Buffer.BlockCopy(dDdjaverage2Plus, 0, pDdjvsbitdata[nWavnum].pdJitter, 0, sizeof(double) * (int)lPatternlen);
			        pDdjvsbitdata[nWavnum].dDdjpp=uiDIsiMax;
			        pDdjvsbitdata[nWavnum].dIsipp=uiPMax;
		        } else if (nWavnum==2) {
			        pDdjvsbitdata[nWavnum].dJitterMax = uiDcdMax;
			        pDdjvsbitdata[nWavnum].dJitterMin = uiDcdMin;
			        Buffer.BlockCopy(dDdjaverage2Minus, 0, pDdjvsbitdata[nWavnum].pdJitter, 0, sizeof(double) * (int)lPatternlen);
			        pDdjvsbitdata[nWavnum].dDdjpp=uiDDcdMax;
			        pDdjvsbitdata[nWavnum].dIsipp=uiNMax;
		        }
	        }

	        // The three sets are handed to the graph control at table entry 7.
	        presenter.Model.Data.JitterGraphTbl[7].GraphControl.MakeGraphData(pDdjvsbitdata);
        }

        /// <summary>
        /// Returns the max and min of pdDataIn, and their indices, over edge positions selected by
        /// lEdgeKind: 0 for all edges, 1 for psSlope &gt; 0, 2 for psSlope &lt; 0.
        /// </summary>
        private static void PeakSearch(double[] pdDataIn,
                                       ref double dPluspeak,
                                       ref double dMinuspeak,
                                       ref long pPindex,
                                       ref long pNindex,
                                       long lDatalen,
                                       long lPatternlen,
                                       long lEdgeKind, ScopePresenter presenter)
        {
	        int j;
	        long lIndex = 0;
	        double dPeakPluswork;
	        double dPeakMinuswork;
	        long lPluswork;
	        long lMinuswork;

	        lPluswork=0;
	        lMinuswork=0;

	        // The starting bounds mean that, when no position qualifies, the outputs stay at -9999
	        // and 9999 with both indices 0. The same happens for any lEdgeKind other than 0, 1 or
	        // 2.
	        dPeakPluswork =-9999;
	        dPeakMinuswork=9999;
	        if(lEdgeKind==0){
		        for(j = 0; j < lDatalen; j++){
			        // The pattern position is j % lPatternlen with no bit-index offset, so element
			        // 0 of the input is taken to line up with pattern position 0.
			        lIndex = j % lPatternlen;
			        if(presenter.Model.Data.psSlope[lIndex] != 9999){
				        // A strict comparison keeps the first index reached when equal peaks
				        // occur.
				        if(pdDataIn[j] > dPeakPluswork){
					        dPeakPluswork=pdDataIn[j];
					        lPluswork = j;
				        }
				        if(pdDataIn[j] < dPeakMinuswork){
					        dPeakMinuswork=pdDataIn[j];
					        lMinuswork = j;
				        }
			        }
		        }
	        }else if(lEdgeKind==1){
		        for(j = 0; j < lDatalen; j++){
			        lIndex = j % lPatternlen;
			        if(presenter.Model.Data.psSlope[lIndex] != 9999 && presenter.Model.Data.psSlope[lIndex] > 0){
				        if(pdDataIn[j] > dPeakPluswork){
					        dPeakPluswork=pdDataIn[j];
					        lPluswork = j;
				        }
				        if(pdDataIn[j] < dPeakMinuswork){
					        dPeakMinuswork=pdDataIn[j];
					        lMinuswork = j;
				        }
			        }				
		        }
	        }else if(lEdgeKind==2){
		        for(j = 0; j < lDatalen; j++){
			        lIndex = j % lPatternlen;
			        if(presenter.Model.Data.psSlope[lIndex] != 9999 && presenter.Model.Data.psSlope[lIndex] < 0){
				        if(pdDataIn[j] > dPeakPluswork){
					        dPeakPluswork=pdDataIn[j];
					        lPluswork = j;
				        }
				        if(pdDataIn[j] < dPeakMinuswork){
					        dPeakMinuswork=pdDataIn[j];
					        lMinuswork = j;
				        }
			        }				
		        }
	        }

	        dPluspeak  = dPeakPluswork;
	        dMinuspeak = dPeakMinuswork;
	        pPindex    = lPluswork;
	        pNindex    = lMinuswork;

        }
        /// <summary>
        /// Places each selected edge at position i + 1 plus its jitter, finds the smallest gap
        /// between consecutive selected edges, and returns how far that gap is from 1. The jitter
        /// is therefore read in units of one pattern position.
        /// </summary>
        private static double CalcDDPWS(double[] pdDdjaverage,long lPatternlen,long lEdgeKind, ScopePresenter presenter)
        {
	        long i;
	        long ntnum=0;
	        long nPtn=0;
	        // The start value 32768 is kept when fewer than two edges qualify, so the return value
	        // is then |1 - 32768| = 32767.
	        double dDataPPpp = 32768;
	        double[] dFrDataGreat = new double[lPatternlen];
	        double[] dFrDataFather = new double[lPatternlen];

	        for (i = 0; i < lPatternlen; i++) {

		        nPtn=i % lPatternlen;
		        if (lEdgeKind == 0)
		        {
			        if(presenter.Model.Data.psSlope[nPtn] != 9999) {
				        // The edge times are packed into the front of dFrDataFather in position
				        // order; ntnum counts how many were placed.
				        dFrDataFather[ntnum]= i + 1 + pdDdjaverage[i];
				        ntnum++;
			        }
		        }

		        if (lEdgeKind == 1 && presenter.Model.Data.psSlope[nPtn] != 9999 && presenter.Model.Data.psSlope[nPtn] > 0 ) {
			        dFrDataFather[ntnum]= i + 1 + pdDdjaverage[i];
			        ntnum++;
		        }
		        if(lEdgeKind == 2 && presenter.Model.Data.psSlope[nPtn] != 9999 && presenter.Model.Data.psSlope[nPtn] < 0 ){
			        dFrDataFather[ntnum]= i + 1 + pdDdjaverage[i];
			        ntnum++;
		        }
	        }

	        if (ntnum >= 2) {
		        for(i = 0; i < (ntnum-1); i++) {
			        // For example, edges at positions 3 and 4 with jitter 0.02 and -0.05 sit at
			        // 4.02 and 4.95, giving a gap of 0.93.
			        dFrDataGreat[i] = dFrDataFather[i+1] - dFrDataFather[i];
			        if (dFrDataGreat[i] < dDataPPpp) {
				        dDataPPpp = dFrDataGreat[i];
			        }
		        }
	        }

	        // Continuing the example, a minimum gap of 0.93 returns 0.07.
	        return Math.Abs(1 - dDataPPpp);
        }

        /// <summary>
        /// For each sample, the residual is its time-interval error minus the average at its
        /// pattern position. Samples whose position has no edge, or whose slope sign does not match
        /// lEdgeKind, get 0.
        /// </summary>
        private static void CalcRjpj(double[] pdTie, // input
                                     double[] pdDdjaverage, // input
                                     double[] pdRjpj, // output
                                     long lDatalen, long lPatternlen, // input
                                     long lEdgeKind, ScopePresenter presenter)	// input
        {
            int j;
	        long lPattnl;
	        for(j = 0; j < lDatalen; j++){
		        // The pattern position is offset by psBitIndex. For example, with a bit index of 5
		        // and a pattern of 8, sample 4 reads average entry 1.
		        lPattnl = (j + (int)presenter.Model.Data.psBitIndex) % lPatternlen;

		        // Kind 0 keeps every edge, kind 1 only psSlope > 0 and kind 2 only psSlope < 0;
		        // for any other kind, pdRjpj is left unwritten.
		        if(lEdgeKind == 0){
			        if(presenter.Model.Data.psSlope[lPattnl] != 9999) {
				        pdRjpj[j]=pdTie[j]-pdDdjaverage[lPattnl];
			        }else{
				        pdRjpj[j]=0;
			        }
		        }
		
		        if(lEdgeKind == 1){
			        if(presenter.Model.Data.psSlope[lPattnl] != 9999 && presenter.Model.Data.psSlope[lPattnl] > 0 ) {
				        pdRjpj[j] = pdTie[j] - pdDdjaverage[lPattnl];
			        }else{
				        pdRjpj[j]=0;
			        }
		        }

		        if(lEdgeKind == 2){
			        if(presenter.Model.Data.psSlope[lPattnl] != 9999 && presenter.Model.Data.psSlope[lPattnl]  < 0 ) {
				        pdRjpj[j]=pdTie[j]-pdDdjaverage[lPattnl];
			        }else{
				        pdRjpj[j]=0;
			        }
		        }
	        }//for
        }

        /// <summary>
        /// Transforms the residual into a dB magnitude spectrum, then adds its histogram to the
        /// cumulative counts in the model for the chosen edge group. The normalised histogram goes
        /// to CalcTailFit, and the fitted values are converted back into jitter units in slot
        /// lEdgeKind of each output array.
        /// </summary>
        private static void SeparateRjpj(double[] pdRjpj,
                                         double[] pdJitterSpectrum,
                                         double[] pdPj_pluspeak, // output
                                         double[] pdPj_minuspeak, // output
                                         double[] pdRjrms, // output
                                         long lDatalen, long lPatternlen, // input
                                         int nCalcKind, long lEdgeKind, ScopePresenter presenter)	// input
        {
	        int j;
            const int POWER_BASE = 500;
	        const long DIVISION = 1000;
	        // The work buffers are fixed at 32768 entries, so lDatalen must not exceed 32768.
	        double[] dRealPart=new double[32768];
	        double[] dImaginePart=new double[32768];
	        double[] dAmp=new double[32768];
	        double[] dFft_work_pdd=new double[32768];
	        double[] dRjpj_div=new double[DIVISION];
	        long lRjpj_div;
	        long[] dRjpj_div_tmp=new long[32768];

	        Array.Clear(dRealPart,0,32768);
	        Array.Clear(dImaginePart,0,32768);
	        Array.Clear(dAmp,0,32768);
	        Array.Clear(dFft_work_pdd,0,32768);
	        Array.Clear(dRjpj_div_tmp,0,32768);

	        // The copy is needed because the optional interleave step and the FFT work on
	        // dFft_work_pdd, leaving pdRjpj untouched for the histogram later on.
	        for(j = 0; j < lDatalen; j++){
		        dFft_work_pdd[j]=pdRjpj[j];
	        }

	        if (nCalcKind==1){
		        presenter.CalcInterleave(dFft_work_pdd, lDatalen,1,dRjpj_div_tmp);
	        }

	        // The FFT length is lDatalen, and the spectrum below covers the same number of bins.
	        AppMngWrapper.fft(dFft_work_pdd, dRealPart, dImaginePart, (int)lDatalen);
	        for(j = 0; j < lDatalen; j++){
		        dAmp[j] = Math.Sqrt(dRealPart[j] * dRealPart[j] + dImaginePart[j] * dImaginePart[j]);
		        // The magnitude is expressed in dB as 20·log10; a zero magnitude, which has no
		        // logarithm, is written as -9999.
		        if(dAmp[j] > 0){
			        pdJitterSpectrum[j]=20*Math.Log10(dAmp[j]);
		        }else{
			        pdJitterSpectrum[j]=-9999;
		        }
	        }

	        CalcDistoribute(dAmp, lDatalen, DIVISION-POWER_BASE);

	        // Kind 0 uses the all-edge histogram, kind 1 the rise histogram, and any other value
	        // the fall histogram, each with its own cumulative count.
	        if(lEdgeKind == 0){
		        // The returned count is added to the running total, so the normalisation below
		        // covers every call since the counts were last reset.
		        lRjpj_div=CalcPDF(pdRjpj,lDatalen, lPatternlen, presenter.Model.Data.psRjpjCalcPdf,presenter);
		        presenter.Model.Data.psRjpjCount=presenter.Model.Data.psRjpjCount+lRjpj_div;

		        // Each of the 1000 bins becomes its share of all counted samples. Samples that
		        // fell outside the bin range are still counted, so the shares can sum to less than
		        // 1.
		        for(j = 0; j < DIVISION; j++){
			        dRjpj_div[j] = (double)presenter.Model.Data.psRjpjCalcPdf[j] / (double)presenter.Model.Data.psRjpjCount;
		        }

		        // CalcTailFit works in bin units, so its outputs are converted back afterwards.
		        CalcTailFit(dRjpj_div,DIVISION,ref pdRjrms[lEdgeKind],ref pdPj_minuspeak[lEdgeKind],ref pdPj_pluspeak[lEdgeKind],presenter);

		        // Bin k stands for the value (k - 500)/1000, so the rms is divided by 1000 and
		        // each peak has 500 removed first. For example, a plus peak at bin 620 becomes
		        // 0.12.
		        pdRjrms[lEdgeKind]=pdRjrms[lEdgeKind]/DIVISION;
		        pdPj_minuspeak[lEdgeKind]=(pdPj_minuspeak[lEdgeKind]-POWER_BASE)/DIVISION;
		        pdPj_pluspeak[lEdgeKind]=(pdPj_pluspeak[lEdgeKind]-POWER_BASE)/DIVISION;

	        } else if(lEdgeKind == 1){
		        lRjpj_div=CalcRisePDF(pdRjpj,lDatalen, lPatternlen, presenter.Model.Data.psRjpjRiseCalcPdf,presenter);
		        presenter.Model.Data.psRjpjRiseCount=presenter.Model.Data.psRjpjRiseCount+lRjpj_div;

		        for(j = 0; j < DIVISION; j++){
			        dRjpj_div[j] = (double)presenter.Model.Data.psRjpjRiseCalcPdf[j] / (double)presenter.Model.Data.psRjpjRiseCount;
		        }

		        CalcTailFit(dRjpj_div,DIVISION,ref pdRjrms[lEdgeKind],ref pdPj_minuspeak[lEdgeKind],ref pdPj_pluspeak[lEdgeKind],presenter);

		        pdRjrms[lEdgeKind]=pdRjrms[lEdgeKind]/DIVISION;
		        pdPj_minuspeak[lEdgeKind]=(pdPj_minuspeak[lEdgeKind]-POWER_BASE)/DIVISION;
		        pdPj_pluspeak[lEdgeKind]=(pdPj_pluspeak[lEdgeKind]-POWER_BASE)/DIVISION;

	        } else {
		        lRjpj_div=CalcFallPDF(pdRjpj,lDatalen, lPatternlen, presenter.Model.Data.psRjpjFallCalcPdf, presenter);
		        presenter.Model.Data.psRjpjFallCount=presenter.Model.Data.psRjpjFallCount+lRjpj_div;

		        for(j = 0; j < DIVISION; j++){
			        dRjpj_div[j] = (double)presenter.Model.Data.psRjpjFallCalcPdf[j] / (double)presenter.Model.Data.psRjpjFallCount;
		        }

		        CalcTailFit(dRjpj_div,DIVISION,ref pdRjrms[lEdgeKind],ref pdPj_minuspeak[lEdgeKind],ref pdPj_pluspeak[lEdgeKind],presenter);

		        pdRjrms[lEdgeKind]=pdRjrms[lEdgeKind]/DIVISION;
		        pdPj_minuspeak[lEdgeKind]=(pdPj_minuspeak[lEdgeKind]-POWER_BASE)/DIVISION;
		        pdPj_pluspeak[lEdgeKind]=(pdPj_pluspeak[lEdgeKind]-POWER_BASE)/DIVISION;
	        }
        }

        /// <summary>
        /// Returns the level below which just over 99% of the input values fall, found on an evenly
        /// spaced grid of lDivistion levels from 0 up to the maximum.
        /// </summary>
        private static double CalcDistoribute(double[] pdJitterSpectrum,long lDatalen,long lDivistion)
        {
	        long j;
	        long ii;

	        // The maximum is found first; it sets the grid spacing. For example, with a maximum of
	        // 10 and 500 levels the step is 0.02.
	        double dMax=-99999.9;
	        double dFreqSearch = 0;
	        for(j = 0; j < lDatalen; j++){
		        if(dMax < pdJitterSpectrum[j]){
			        dMax = pdJitterSpectrum[j];
		        }
	        }
	        double[] dSpectrums = new double[lDivistion];
	        long[] llSpectrums = new long[lDivistion - 1];

	        for(j = 0; j < lDivistion; j++){
		        dSpectrums[j] = j * (dMax / lDivistion);
	        }
	        for(j = 0; j < lDivistion-1; j++){
		        llSpectrums[j]=0;
	        }
	        for(j = 0; j < lDatalen; j++){
		        for(ii=0;ii<lDivistion-1;ii++){
			        // Both comparisons are strict, so values lying exactly on a level, and any
			        // value at or above the top level (including the maximum itself), are never
			        // counted.
			        if(pdJitterSpectrum[j]>dSpectrums[ii] && pdJitterSpectrum[j]<dSpectrums[ii+1]){
				        llSpectrums[ii] = llSpectrums[ii] + 1;
				        break;
			        }
		        }
	        }

	        long llSums=0;
	        for(j = 0; j < lDivistion-1; j++){
		        llSums += llSpectrums[j];
		        // The first level whose cumulative share passes 0.99 is returned as the upper edge
		        // of that cell; if none passes, the result stays 0.
		        if(((double)llSums/(double)lDatalen) > 0.99)
		        {
			        dFreqSearch = dSpectrums[j+1];
			        break;
		        }
	        }
	        return dFreqSearch;
        }

        /// <summary>
        /// Adds each edge sample's value to a 1000-bin histogram in llPdfin, using a bin width of
        /// 1/1000 centred on bin 500. It returns how many edge samples were considered, including
        /// those outside the bin range.
        /// </summary>
        private static long CalcPDF(double[] dDatain,long lDatalen,long lPatternlen,long[] llPdfin, // input
                                    ScopePresenter presenter
            )
        {
            int j;
	        long i;
	        long llIdxnd;
	        long lPdfCounterin;

	        lPdfCounterin=0;

	        for(j = 0; j < lDatalen; j++){
		        // The pattern position uses the same psBitIndex offset as CalcRjpj, so the edge
		        // tests match those used when the residual was built.
		        i = (j + (int)presenter.Model.Data.psBitIndex) % lPatternlen;
		        if(presenter.Model.Data.psSlope[i] != 9999){
			        lPdfCounterin++;
			        // Adding 0.5 rounds positive sums. For example, -0.0123 gives -12.3 + 500.5 =
			        // 488.2, which lands in bin 488. Because the cast truncates toward zero, sums
			        // between -1 and 1 all land in bin 0.
			        llIdxnd =(long)(dDatain[j] * 1000+500+0.5);
			        // Values that map outside bins 0 to 999 (roughly beyond ±0.5) are counted in
			        // the return value but not binned.
			        if(llIdxnd >= 0 && llIdxnd < 1000){
				        llPdfin[llIdxnd]=llPdfin[llIdxnd]+1;
			        }
		        }
	        }
	        return lPdfCounterin;
        }
    }
}
