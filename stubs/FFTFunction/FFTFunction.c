/*
 * STAND-IN for the instrument's native library "FFTFunction.dll" (P/Invoked by AppMngWrapper.fft/ifft as
 * "..\FFTFunction.dll"), which this project cannot have. A real discrete Fourier transform, with the scaling
 * that the callers (ScopeMathFunction, DigitalFilter, ...) undo:
 *   fft:  out[k] = 1/N * sum_n in[n] * exp(-2 pi i k n / N)     (real input, complex output)
 *   ifft: out[n] =       Re sum_k in[k] * exp(+2 pi i k n / N)  (complex input, real output)
 * so that ifft(fft(x)) == x. Radix-2 for a power-of-two size, Bluestein's chirp-z transform for any other size.
 * Built with gcc into libFFTFunction.so by ApplicationWaveForm.csproj, mapped by <dllmap> in ApplicationWaveForm.dll.config.
 */
#include <math.h>
#include <stdlib.h>
#include <string.h>

static void Transform(double *re, double *im, int size, int sign);

/*
 * Any size: Bluestein's chirp-z transform, X[k] = c[k] * sum_n (x[n] c[n]) conj(c[k - n]) with c[n] = exp(sign i pi n^2 / N),
 * the convolution done with radix-2 transforms of a power-of-two size >= 2N - 1.
 */
static void Bluestein(double *re, double *im, int size, int sign)
{
	int m = 1;
	while (m < 2 * size - 1)
	{
		m <<= 1;
	}
	double *cRe = malloc(size * sizeof(double)), *cIm = malloc(size * sizeof(double));
	double *aRe = calloc(m, sizeof(double)), *aIm = calloc(m, sizeof(double));
	double *bRe = calloc(m, sizeof(double)), *bIm = calloc(m, sizeof(double));
	for (int n = 0; n < size; n++)
	{
		double angle = sign * M_PI * (double)((long long)n * n % (2LL * size)) / size;
		cRe[n] = cos(angle);
		cIm[n] = sin(angle);
		aRe[n] = re[n] * cRe[n] - im[n] * cIm[n];
		aIm[n] = re[n] * cIm[n] + im[n] * cRe[n];
		bRe[n] = cRe[n];
		bIm[n] = -cIm[n];
		if (n > 0)
		{
			bRe[m - n] = cRe[n];
			bIm[m - n] = -cIm[n];
		}
	}
	Transform(aRe, aIm, m, -1);
	Transform(bRe, bIm, m, -1);
	for (int i = 0; i < m; i++)
	{
		double r = aRe[i] * bRe[i] - aIm[i] * bIm[i];
		aIm[i] = aRe[i] * bIm[i] + aIm[i] * bRe[i];
		aRe[i] = r;
	}
	Transform(aRe, aIm, m, 1);
	for (int k = 0; k < size; k++)
	{
		double r = aRe[k] / m, i = aIm[k] / m;
		re[k] = r * cRe[k] - i * cIm[k];
		im[k] = r * cIm[k] + i * cRe[k];
	}
	free(cRe); free(cIm); free(aRe); free(aIm); free(bRe); free(bIm);
}

/* In-place transform of re/im; sign -1 forward, +1 backward; no scaling. */
static void Transform(double *re, double *im, int size, int sign)
{
	if (size <= 1)
	{
		return;
	}
	if ((size & (size - 1)) == 0)
	{
		for (int i = 1, j = 0; i < size; i++)
		{
			int bit = size >> 1;
			for (; j & bit; bit >>= 1)
			{
				j ^= bit;
			}
			j |= bit;
			if (i < j)
			{
				double t = re[i]; re[i] = re[j]; re[j] = t;
				t = im[i]; im[i] = im[j]; im[j] = t;
			}
		}
		for (int len = 2; len <= size; len <<= 1)
		{
			double angle = sign * 2.0 * M_PI / len;
			for (int k = 0; k < len / 2; k++)
			{
				double wr = cos(angle * k), wi = sin(angle * k);
				for (int start = 0; start < size; start += len)
				{
					int a = start + k, b = start + k + len / 2;
					double xr = re[b] * wr - im[b] * wi;
					double xi = re[b] * wi + im[b] * wr;
					re[b] = re[a] - xr; im[b] = im[a] - xi;
					re[a] += xr; im[a] += xi;
				}
			}
		}
		return;
	}
	Bluestein(re, im, size, sign);
}

void fft(const double *indata, double *out_re, double *out_im, int size)
{
	for (int i = 0; i < size; i++)
	{
		out_re[i] = indata[i];
		out_im[i] = 0.0;
	}
	Transform(out_re, out_im, size, -1);
	for (int i = 0; i < size; i++)
	{
		out_re[i] /= size;
		out_im[i] /= size;
	}
}

void ifft(const double *in_re, const double *in_im, double *outc, int size)
{
	double *im = malloc(size * sizeof(double));
	memcpy(outc, in_re, size * sizeof(double));
	memcpy(im, in_im, size * sizeof(double));
	Transform(outc, im, size, 1);
	free(im);
}
