/*
 * Processes sampled acceleration records with static routines: radix-2 FFTs; Fourier, power,
 * cross, response and energy spectra; JMA seismic intensity and spectrum intensity; Husid
 * duration; Butterworth filtering; integration to velocity and displacement; baseline correction;
 * and resampling. Most frequency-domain routines follow one pattern. They zero-pad to the smallest
 * power of two of at least 8, call Fft with ind −1 (which divides by the length), change bins 1 …
 * N/2−1, mirror them as conjugates into the upper half so the result is real, and call Fft with
 * ind 1 to return to time. Fft keeps static tables keyed by transform length, and ParzenWindow
 * keeps static window taps keyed by bandwidth and frequency step. Both are rebuilt only when those
 * inputs change from the previous call. Response, energy, spectrum-intensity and oscillator-based
 * integration routines each run NigamJennings once per period or oscillator and reduce its
 * displacement, velocity and acceleration histories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Analysis
{
    /// <summary>
    /// All members are static; besides the constants, the only state is the cached FFT tables and
    /// Parzen window taps, whose contents follow the sizes and bandwidths of the most recent calls.
    /// </summary>
    public static class Wave
    {
        /// <summary>
        /// Chooses how NumberSequence spaces its values: Arithmetic adds a constant step, Geometric
        /// multiplies by a constant ratio.
        /// </summary>
        public enum Sequence { Arithmetic, Geometric };

        /// <summary>
        /// Converts radians from Math.Atan2 into degrees for the phase arrays returned by the
        /// spectrum routines.
        /// </summary>
        private const double RAD2DEG = 180.0 / Math.PI;
        /// <summary>
        /// Converts the degree argument of WaveRotation into radians for Math.Sin and Math.Cos.
        /// </summary>
        private const double DEG2RAD = Math.PI / 180.0;

        /// <summary>
        /// 重力加速度（cm/s^2）
        /// </summary>
        private const double GRAVITY = 980.665;

        /// <summary>フーリエ変換におけるデータ数：前回呼び出し時との一致チェック用</summary>
        private static int fft_steps;

        /// <summary>フーリエ変換におけるビット反転テーブル</summary>
        private static int[] fft_bitrev;

        /// <summary>フーリエ変換における正弦テーブル</summary>
        private static double[] fft_sintbl;

        /// <summary>パーゼンウィンドウにおける周波数刻み：前回呼び出し時との一致チェック用</summary>
        private static double prz_df;

        /// <summary>パーゼンウィンドウにおける有効バンド幅：前回呼び出し時との一致チェック用</summary>
        private static double prz_band;
        
        /// <summary>パーゼンウィンドウにおける矩形窓位置でのウィンドウ値</summary>
        private static double[] prz_wind;

        /// <summary>
        /// フーリエ変換用の正弦テーブルを作成する。
        /// </summary>
        /// <param name="nn">フーリエ変換のデータ数</param>
        /// <returns>正弦テーブル配列（大きさはnnの1.25倍）</returns>
        private static double[] SineTable(int nn)
        {
            // The table holds sin(2πk/nn) for k = 0 … nn+nn/4−1, so the cosine of the same angle
            // is read at index k+nn/4. Only the first octant is computed and the rest is filled by
            // symmetry. For nn = 8 the octant loop does not run, and only indices 0, 1 and 2 are
            // set directly.
            int n2 = nn / 2;
            int n4 = nn / 4;
            int n8 = nn / 8;

            double[] sintbl = new double[nn + n4];
            // The recurrence starts from wp = 1 − cos(2π/nn), written as 2·sin²(π/nn) to keep
            // precision for small angles, and beta = sqrt(wp·(2−wp)) = sin(2π/nn). theta is then
            // reused to hold 2·wp as the update factor.
            double theta = Math.Sin(Math.PI / nn);
            double wp = 2.0 * theta * theta;
            double beta = Math.Sqrt(wp * (2.0 - wp));
            theta = 2.0 * wp;

            double wr = 0.0;
            double wi = 1.0;
            sintbl[0] = wr;
            sintbl[n4] = wi;

            // Each pass advances the angle by 2π/nn: wr tracks the sine and wi the cosine. The
            // cosine of angle i equals the sine at index n4−i, so one pass fills two entries of
            // the first quarter.
            for (int i = 1; i < n8; i++)
            {
                wi -= wp;
                wp += theta * wi;
                wr += beta;
                beta -= theta * wr;
                sintbl[i] = wr;
                sintbl[n4 - i] = wi;
            }
            // The 45° entry is set exactly rather than taken from the recurrence; the guard keeps
            // index 0 intact when nn is below 8.
            if (n8 != 0) sintbl[n8] = Math.Sqrt(0.5);

            // sin(π−x) = sin x fills the second quarter from the first, and sin(x+π) = −sin x then
            // fills indices n2 … nn+n4−1 from the first n2+n4 entries.
            for (int j = 0; j < n4; j++) sintbl[n2 - j] = sintbl[j];
            for (int i = 0; i < n2 + n4; i++) sintbl[i + n2] = -sintbl[i];

            return sintbl;
        }

        /// <summary>
        /// フーリエ変換用の正弦テーブルを作成する。
        /// </summary>
        /// <param name="nn">フーリエ変換のデータ数</param>
        /// <returns>正弦テーブル配列（大きさはnnの1.25倍）</returns>
        private static double[] SineTable2(int nn)
        {
            // Builds the same table as SineTable, sin(2πk/nn) over nn+nn/4 entries, but advances
            // through the first octant by direct rotation instead of a difference recurrence. For
            // nn ≥ 8 the angle is at most π/4, so the positive square root for the cosine is the
            // right one.
            int n2 = nn / 2;
            int n4 = nn / 4;
            int n8 = nn / 8;

            double[] sintbl = new double[nn + n4];
            double theta = Math.Sin(2.0 * Math.PI / nn);
            // theta is sin(2π/nn) and wp is cos(2π/nn). Each step rotates by 2π/nn.
            double wp = Math.Sqrt(1.0 - theta * theta);

            double wr = 0.0;
            double wi = 1.0;
            sintbl[0] = wr;
            sintbl[n4] = wi;
            int i1 = n4 - 1;
            // Each step applies the angle-addition formulas: with wr = sin x and wi = cos x, wr2 =
            // sin(x+δ) and wi2 = cos(x+δ). i1 walks down from n4−1, so each cosine lands at its
            // mirrored sine index.
            for (int i = 1; i < n8; i++)
            {
                double wr2 = wr * wp + wi * theta;
                double wi2 = wi * wp - wr * theta;
                sintbl[i] = wr2;
                sintbl[i1] = wi2;
                wr = wr2;
                wi = wi2;
                i1--;
            }
            if (n8 != 0) sintbl[n8] = Math.Sqrt(0.5);

            i1 = n4 - 1;
            // Copies the first quarter in reverse into n4+1 … n2, which sets index n2 to sintbl[0]
            // = 0. It then negates entries from index 1 onward to fill n2+1 … nn+n4−1.
            for (int i = n4 + 1; i < n2 + 1; i++) sintbl[i] = sintbl[i1--];
            i1 = 1;
            for (int i = n2 + 1; i < nn + n4; i++) sintbl[i] = -sintbl[i1++];

            return sintbl;
        }

        /// <summary>
        /// フーリエ変換用のビット反転テーブルを作成する。
        /// </summary>
        /// <param name="nn">フーリエ変換のデータ数</param>
        /// <returns>ビット反転テーブル</returns>
        private static int[] BitReverse(int nn)
        {
            // Produces, for each index 0 … nn−1, the index with its log2(nn) bits reversed. j
            // works as a counter whose carry runs from the high bit downward; for nn = 8 the table
            // is 0, 4, 2, 6, 1, 5, 3, 7.
            int i, j, k, nh;

            nh = nn / 2;
            int[] bitrev = new int[nn];
            i = j = 0;
            for (; ; )
            {
                bitrev[i] = j;
                if (++i >= nn) break;
                k = nh;
                // Clears the set high bits of j (subtract k, halve k) until a clear bit is
                // reached, then sets that bit. This is one increment in reversed bit order.
                while (k <= j)
                {
                    j -= k;
                    k /= 2;
                }
                j += k;
            }
			return bitrev;
        }

        /// <summary>
        /// フーリエ変換・逆変換の実体を行う。
        /// </summary>
        /// <param name="nn">フーリエ変換のデータ数（2の累乗）</param>
        /// <param name="x">実数部配列（大きさnn以上）</param>
        /// <param name="y">虚数部配列（大きさnn以上）</param>
        /// <param name="ind">正変換（順変換）が1、逆変換が−1</param>
        /// <returns>正常終了の場合に0</returns>
        public static int Fft(int nn, double[] x, double[] y, int ind)
        {
            // In-place iterative radix-2 transform over separate real and imaginary arrays; only
            // the first nn entries of x and y are read or written.
            int i, j, k, n1, n4;
            double a, e, u1, u2;

            // Any negative ind selects the inverse-sign path; every other value, including 0, is
            // treated as 1.
            ind = ind < 0 ? -1 : 1;
            // nn must be a power of two and at least 8; otherwise −1 is returned and the arrays
            // are untouched. For nn = 12, 12 & 11 = 8, so the call is rejected.
            if ((nn & (nn - 1)) != 0) return -1;
            if (nn < 8) return -1;

            n4 = nn / 4;

            // The bit-reversal and sine tables are rebuilt only when nn differs from the length of
            // the last build. Both overloads share this cache, and SineTable and SineTable2 store
            // the same sines, so a table built by either serves both.
            if (fft_steps == 0 || !(nn == fft_steps))
            {
                fft_steps = nn;
                fft_bitrev = BitReverse(nn);
                fft_sintbl = SineTable(nn);
            }

            // Puts the data into bit-reversed order; swapping only when i < j makes each pair swap
            // exactly once.
            for (i = 0; i < nn; i++)
            {
                if (i < (j = fft_bitrev[i]))
                {
                    u1 = x[i];
                    x[i] = x[j];
                    x[j] = u1;
                    u1 = y[i];
                    y[i] = y[j];
                    y[j] = u1;
                }
            }
            // Butterfly stages: i is the half-size of the current sub-transforms (1, 2, 4 …) and
            // n1 = 2i is their full size.
            for (i = 1; i < nn; i = n1)
            {
                int ik = 0;
                n1 = i + i;
                for (k = 0; k < i; k++)
                {
                    // e = cos θ and a = −ind·sin θ with θ = 2π·ik/nn. The products below multiply
                    // the element at j+i by cos θ + i·ind·sin θ, so ind = 1 uses e^{+iθ} and ind =
                    // −1 uses e^{−iθ}.
                    e = fft_sintbl[ik + n4];
                    a = -ind * fft_sintbl[ik];
                    for (j = k; j < nn; j += n1)
                    {
                        int jk = j + i;
                        u1 = a * y[jk] + e * x[jk];
                        u2 = e * y[jk] - a * x[jk];
                        x[jk] = x[j] - u1;
                        x[j] += u1;
                        y[jk] = y[j] - u2;
                        y[j] += u2;
                    }
                    // ik steps by nn/n1, so the twiddle angle for butterfly k in a stage of size
                    // n1 is 2πk/n1; in the final stage (n1 = nn) it steps by one table entry.
                    ik += nn / n1;
                }
            }
            // Only the ind < 0 direction divides by nn. Callers therefore use ind −1 to go from
            // time to spectrum and ind 1 to come back without further scaling. For nn samples all
            // equal to 1, the ind −1 result has x[0] = 1 and every other bin 0.
            if (ind < 0)
            {
                for (i = 0; i < nn; i++)
                {
                    x[i] /= nn;
                    y[i] /= nn;
                }
            }
            return 0;
        }

        /// <summary>
        /// フーリエ変換・逆変換の実体を行う。
        /// </summary>
        /// <param name="nn">フーリエ変換のデータ数（2の累乗）</param>
        /// <param name="cx">複素数値の配列（大きさnn以上）</param>
        /// <param name="ind">正変換（順変換）が1、逆変換が−1</param>
        /// <returns>正常終了の場合に0</returns>
        public static int Fft(int nn, Complex[] cx, int ind)
        {
            // Same algorithm as the two-array overload with each sample stored as one Complex
            // value; the twiddle is built directly as Complex(cos θ, ind·sin θ).
            int i, j, k, n1, n4;
            double e, bb;
            Complex a = new Complex();
            Complex u = new Complex();
            Complex v = new Complex();

            ind = ind < 0 ? -1 : 1;
            if ((nn & (nn - 1)) != 0) return -1;
            if (nn < 8) return -1;

            n4 = nn / 4;

            // A rebuild here stores SineTable2's table in the cache the other overload also reads.
            if (fft_steps == 0 || !(nn == fft_steps))
            {
                fft_steps = nn;
                fft_bitrev = BitReverse(nn);
                fft_sintbl = SineTable2(nn);
            }

            for (i = 0; i < nn; i++)
            {
                if (i < (j = fft_bitrev[i]))
                {
                    u = cx[i];
                    cx[i] = cx[j];
                    cx[j] = u;
                }
            }
            for (i = 1; i < nn; i = n1)
            {
                int ik = 0;
                n1 = i + i;
                for (k = 0; k < i; k++)
                {
                    e = fft_sintbl[ik + n4];
                    bb = ind * fft_sintbl[ik];
                    a = new Complex(e, bb);
                    for (j = k; j < nn; j += n1)
                    {
                        // v is the twiddled element at j+i; the pair becomes (cx[j] − v, cx[j] +
                        // v) in place.
                        v = cx[j + i] * a;
                        cx[j + i] = cx[j] - v;
                        cx[j] += v;
                    }
                    ik += nn / n1;
                }
            }
            // As in the other overload, only the inverse-sign direction divides by nn.
            if (ind < 0)
            {
                for (i = 0; i < nn; i++)
                {
                    cx[i] /= nn;
                }
            }
            return 0;
        }

        /// <summary>
        /// フーリエスペクトルを計算する。
        /// </summary>
        /// <param name="dt">サンプリング間隔sec</param>
        /// <param name="prz">0以下の場合はパーゼンウィンドウを施さない。正値の場合は有効バンド幅</param>
        /// <param name="a">波形</param>
        /// <returns>list[0]=フーリエスペクトルの実数部, list[1]=フーリエスペクトルの虚数部, list[2]=フーリエスペクトルの振幅, list[3]=フーリエスペクトルの位相角, list[4]=パワースペクトル, list[5]=バンド幅h=0.5の地震波に対する増幅率</returns>
        public static List<double[]> FourierSpectrum(double dt, double prz, double[] a)
        {
            // Returns null for an empty record or non-positive dt. Otherwise the record is
            // zero-padded to n, the smallest power of two that is at least 8 and at least the
            // record length (1000 samples become 1024).
            int n, m = a.Length, nx;
            double sp;

            if (m <= 0 || dt <= 0.0) return null;

            n = 8;
            while (n < m) n += n;
            int n2 = n / 2;

            // T is the padded duration and df = 1/T the bin spacing. With dt = 0.01 and n = 1024,
            // T = 10.24 s and df ≈ 0.0977 Hz.
            double T = dt * n;
            double df = 1 / T;

            double[] px = new double[n];
            double[] py = new double[n];
            double[] amp = new double[n2];
            double[] phs = new double[n2];
            double[] spc = new double[n2];

            double[] spr = new double[n2];
            double[] spi = new double[n2];
            double[] h = new double[n2];

            for (int i = 0; i < m; i++)
            {
                px[i] = a[i];
                py[i] = 0.0;
            }
            for (int i = m; i < n; i++)
            {
                px[i] = 0.0;
                py[i] = 0.0;
            }

            // The ind −1 transform divides by n, so multiplying by T = n·dt below gives dt·Σ
            // a[k]·e^{−iωt}, a discrete form of the continuous Fourier integral.
            if (Fft(n, px, py, -1) != 0) throw new Exception("FourierSpectrum: Error in Fft.");

            for (int i = 0; i < n2; i++)
            {
                spr[i] = px[i] * T;
                spi[i] = py[i] * T;

                // Phase is atan2 of the negated imaginary part, in degrees. Only bins 0 … n/2−1
                // are kept, since the input is real.
                phs[i] = Math.Atan2(-spi[i], spr[i]) * RAD2DEG;

                // spc holds |F|² at this point. When prz is positive, ParzenWindow smooths it in
                // place before the square root is taken, so amp is the root of the smoothed power
                // rather than |F| itself.
                spc[i] = spr[i] * spr[i] + spi[i] * spi[i];
            }

            if (prz > 0.0) ParzenWindow(df, prz, spc);

            for (int i = 0; i < n2; i++)
            {
                amp[i] = Math.Sqrt(spc[i]);
                spc[i] = spc[i] * df;    // パワースペクトル, Parzen窓
            }

            // Builds an even, real spectrum over all n bins from spc: index n−i repeats spc[i] and
            // the Nyquist bin is 0. The unscaled ind 1 transform below then returns a real
            // sequence over lag.
            px[0] = spc[0];
            py[0] = 0.0;
            px[n2] = 0.0;
            py[n2] = 0.0;

            nx = n - 1;
            for (int i = 1; i < n2; i++)
            {
                px[i] = spc[i];
                py[i] = 0.0;
                px[nx] = spc[i];    // 偶関数
                py[nx] = 0.0;
                nx--;
            }
            if (Fft(n, px, py, 1) != 0) throw new Exception("FourierSpectrum: Error in Fft.");

            // Rotates the result so lag 0 lands at h[n2/2]. h[0 … n2/2−1] take px[3n/4 … n−1]
            // (negative lags) and the rest take px[0 … n2/2−1]; for n = 1024 the centre is h[256].
            nx = n2 + n2 / 2;
            for (int i = 0; i < n2 / 2; i++)
            {
                h[i] = px[nx++];
            }
            nx = 0;
            for (int i = n2 / 2; i < n2; i++)
            {
                h[i] = px[nx++];
            }
            // Dividing by the centre value makes h[n2/2] exactly 1. An all-zero record gives a
            // zero centre, and the scaling then yields infinity or NaN.
            sp = 1 / h[n2 / 2];

            for (int i = 0; i < n2; i++) h[i] *= sp;  // h = 0.5に対する増幅率

            // Returned in order: real part, imaginary part, amplitude, phase in degrees, power
            // spectrum and normalised h, each of length n/2.
            return new List<double[]> { spr, spi, amp, phs, spc, h };
        }

        /// <summary>
        /// ２波のフーリエスペクトルから、
        /// 振幅比、位相角差、2次位相角差モデルの位相角、二乗コヒーレンス関数、
        /// 入力−出力関係のクロススペクトル、入出力の相関係数を求める。
        /// </summary>
        /// <param name="df">周波数刻み</param>
        /// <param name="prz">0以下の場合はパーゼンウィンドウを施さない。正値の場合は有効バンド幅</param>
        /// <param name="xr">入力波のスペクトルの実数部（配列の大きさは2の累乗でなければならない）</param>
        /// <param name="xi">入力波のスペクトルの虚数部</param>
        /// <param name="yr">出力波のスペクトルの実数部</param>
        /// <param name="yi">出力波のスペクトルの虚数部</param>
        /// <returns>配列の先頭要素から、振幅比, 位相角差, 2次位相角差モデルの位相角, 二乗コヒーレンス関数, 入力−出力関係のクロススペクトル, 入出力の相関係数</returns>
        public static List<double[]> RelationSpectrum(double df, double prz, double[] xr, double[] xi, double[] yr, double[] yi)
        {
            // All four input arrays are indexed up to xr.Length, so each must be at least that
            // long. The length must be a power of two of at least 8 and df must be positive, or
            // null is returned. The spectra are used over their full length, not half.
            int n = xr.Length;    // = xi.Length = yr.Length = yi.Length, n:2のべき乗

            if ((n & (n - 1)) != 0) return null;
            if (n < 8) return null;
            if (df <= 0.0) return null;

            double[] cx = new double[n];
            double[] cy = new double[n];
            double[] cxy = new double[n];
            double[] cyx = new double[n];
            double[] amp = new double[n];
            double[] phs1 = new double[n];
            double[] coh1 = new double[n];
            double[] coh2 = new double[n];
            double[] cspec = new double[n];
            double[] cor = new double[n];

            // cx and cy are auto-power spectra (|X|²·df and |Y|²·df). cxy and cyx are the real and
            // imaginary parts of conj(X)·Y, the cross-spectrum without the df factor.
            for (int i = 0; i < n; i++)
            {
                cx[i] = (xr[i] * xr[i] + xi[i] * xi[i]) * df;
                cy[i] = (yr[i] * yr[i] + yi[i] * yi[i]) * df;
                cxy[i] = xr[i] * yr[i] + xi[i] * yi[i];
                cyx[i] = xr[i] * yi[i] - xi[i] * yr[i];
            }

            // All four spectra are smoothed with the same window, so the ratios below combine
            // equally smoothed quantities.
            if (prz > 0.0)
            {
                ParzenWindow(df, prz, cx);
                ParzenWindow(df, prz, cy);
                ParzenWindow(df, prz, cxy);
                ParzenWindow(df, prz, cyx);
            }

            for (int i = 0; i < n; i++)
            {
                // amp = sqrt(cy/cx) is the output-to-input amplitude ratio, and cspec =
                // |conj(X)·Y|. coh1 and coh2 are therefore amp times the cosine and the negated
                // sine of the cross-spectrum phase. A bin where cx or cspec is zero yields
                // infinity or NaN.
                amp[i] = Math.Sqrt(cy[i] / cx[i]);
                cspec[i] = Math.Sqrt(cxy[i] * cxy[i] + cyx[i] * cyx[i]);
                coh1[i] = amp[i] * cxy[i] / cspec[i];
                coh2[i] = amp[i] * -cyx[i] / cspec[i];

                // Same sign convention as FourierSpectrum's phase: atan2 of the negated imaginary
                // part, in degrees.
                phs1[i] = Math.Atan2(-cyx[i], cxy[i]) * RAD2DEG;

                // After cspec gains its df factor, cor = |cross|/sqrt(cx·cy); taking the square
                // root of the squared ratio keeps it non-negative.
                cspec[i] *= df;
                cor[i] = Math.Sqrt(cspec[i] * cspec[i] / (cx[i] * cy[i]));
            }

            // Builds a Hermitian spectrum of twice the length. Bins 1 … n−1 hold the
            // cross-spectrum times df, their conjugates go to 2n−j, and bin n is 0, so the ind 1
            // transform gives a real cross-correlation over 2n lags.
            int ny = n + n;
            double[] zr = new double[ny];
            double[] zi = new double[ny];

            zr[0] = cxy[0] * df;
            zi[0] = cyx[0] * df;
            zr[n] = 0.0;
            zi[n] = 0.0;

            int aj = ny - 1;
            for (int j = 1; j < n; j++, aj--)
            {
                zr[j] = cxy[j] * df;
                zi[j] = cyx[j] * df;
                zr[aj] = zr[j];
                zi[aj] = -zi[j];
            }

            if (Fft(ny, zr, zi, 1) != 0) throw new Exception("RelationSpectrum: Error in Fft.");

            double[] h = new double[n];

            // As in FourierSpectrum, the correlation is rotated so lag 0 sits at h[n/2], with the
            // negative lags taken from the upper part of zr.
            aj = n + n / 2;
            for (int j = 0; j < n / 2; j++, aj++)
            {
                h[j] = zr[aj];
            }

            aj = 0;
            for (int j = n / 2; j < n; j++, aj++)
            {
                h[j] = zr[aj];
            }

            // hscale = 0.5/sqrt(Σcx·Σcy) normalises the correlation by the product of the two
            // total powers.
            double dx = 0.0, dy = 0.0;
            for (int i = 0; i < n; i++)
            {
                dx += cx[i];
                dy += cy[i];
            }

            double hscale = 0.5 / Math.Sqrt(dx * dy);
            for (int i = 0; i < n; i++)
            {
                h[i] *= hscale;
            }

            // Seven arrays are returned, each of length n: amp, phs1, coh1, coh2, cspec, cor and
            // h.
            return new List<double[]> { amp, phs1, coh1, coh2, cspec, cor, h };
        }

        /// <summary>
        /// パーゼンの矩形窓（Parzen window）による平滑化を行う。
        /// パーゼンの矩形窓（Parzen window）とは：
        /// 0＜=｜f|＜{2/T(off)}に対して、W(f)={4/(3T(off)}[sin{π*T(off)*f/4}/{π*T(off)*f/4}]**4
        /// 0＜=｜f|＜{1/T(off)}に対して、W(f)==0.75/T(off)、0.75は窓の面積を1とするようにするため
        /// </summary>
        /// <param name="df">周波数刻み</param>
        /// <param name="band">有効バンド幅</param>
        /// <param name="p">矩形窓により平滑化を行う波のスペクトル</param>
        public static void ParzenWindow(double df, double band, double[] p)
        {
            // Smooths p in place by convolving it with a symmetric window whose taps are cached in
            // prz_wind. Any length of p is accepted (no power-of-two rule), and a non-positive df
            // or band leaves p untouched.
            int n = p.Length;

            if (n <= 0 || df <= 0.0 || band <= 0.0) return;

            // T sets the window width from the bandwidth, and m is the number of taps per side:
            // 2/T in units of df, truncated. With T = 1 and df = 0.25, m = 8, c0 = 0.1875 and tap
            // i has angle π·0.125·i. If 2/T is under one bin, m is 0 and p is unchanged.
            double T = 1.854304635762 / band;
            int m = (int)(2.0 / T / df);
            if (m <= 0) return;

            double c0 = T * 0.75 * df;
            double ct = Math.PI * T * df * 0.5;
            // The taps depend only on band and df, so they are rebuilt only when either differs
            // from the last build. The cached pair starts at 0 and both inputs must be positive to
            // get here, so the first call always builds.
            if ((band != prz_band || df != prz_df))
            {
                prz_wind = new double[m];
                prz_wind[0] = c0;
                for (int i = 1; i < m; i++)
                {
                    double ang = ct * i;
                    // Tap i is c0·(sin x/x)⁴ with x = ct·i. Tap 0 is c0 itself, the limit of that
                    // expression at x = 0.
                    prz_wind[i] = Math.Pow(Math.Sin(ang) / ang, 4.0) * c0;
                }
                prz_band = band;
                prz_df = df;
            }

            // Results go to a separate array first because each output reads unsmoothed neighbours
            // on both sides. Near the ends, taps that fall outside the array are dropped rather
            // than mirrored, and the window is not renormalised there.
            double[] q = new double[n];
            for (int i = 0; i < n; i++)
            {
                double d = p[i] * c0;
                int az = i, ab = i;
                for (int j = 1; j < m; j++)
                {
                    if ((az = az - 1) >= 0) d += p[az] * prz_wind[j];
                    if ((ab = ab + 1) < n) d += p[ab] * prz_wind[j];
                }
                q[i] = d;
            }
            for (int i = 0; i < n; i++) p[i] = q[i];
        }

        /// <summary>
        /// 高橋・Nigam-Jennings法による地震応答解析を行う。
        /// </summary>
        /// <param name="omg">振動円振動数</param>
        /// <param name="h">減衰定数</param>
        /// <param name="dt">地震波のサンプリング間隔（秒）</param>
        /// <param name="acc">地震波加速度（cm/sec/sec）</param>
        /// <returns>list[0]=応答変位（cm）, list[1]=応答速度（cm/sec）, list[2]=応答加速度（cm/sec/sec）</returns>
        public static List<double[]> NigamJennings(double omg, double h, double dt, double[] acc)
        {
            // Steps a single-degree-of-freedom oscillator ü + 2hωu̇ + ω²u = −acc, with the ground
            // acceleration taken as linear within each step. Each step is a fixed linear map of
            // the previous state and two acceleration samples. Returns null for non-positive omg
            // or dt or an empty record.
            int n = acc.Length;

            if (omg <= 0 || n <= 0 || dt <= 0.0) return null;

            double d2h = 2.0 * h * omg;
            double wp = omg * omg;
            double wp3 = omg * wp;
            // hwd is the decay factor over one step, e^{−hω·dt}. With ω = 2π, h = 0.05 and dt =
            // 0.01 it is about 0.99686.
            double hwd = Math.Exp(-h * omg * dt);
            double r1, r2, r3, r4;

            // Above critical damping the free-vibration terms use sinh and cosh of ω√(h²−1)·dt;
            // otherwise they use sin and cos of ω√(1−h²)·dt. In both branches r3 is the sine-type
            // function divided by that square root and r4 is the cosine-type function.
            if (h > 1.0)
            {
                r1 = Math.Sqrt(h * h - 1.0);
                r2 = omg * r1 * dt;
                r3 = Math.Sinh(r2);
                r3 = r3 / r1;
                r4 = Math.Cosh(r2);
            }
            else
            {
                r1 = Math.Sqrt(1.0 - h * h);
                r2 = omg * r1 * dt;
                r3 = Math.Sin(r2);
                r3 = r3 / r1;
                r4 = Math.Cos(r2);

            }

            // These t-coefficients pair with r3 and r4 to form the free-vibration transition. a11
            // and a12 map the previous displacement and velocity into the new displacement; a31
            // and a32 map them into the new velocity.
            double t11 = h;
            double t21 = 1.0;
            double t12 = 1.0 / omg;
            double t22 = 0.0;
            double t13 = -omg;
            double t23 = 0.0;
            double t14 = -h;
            double t24 = 1.0;

            double a11 = hwd * (t11 * r3 + t21 * r4);
            double a12 = hwd * (t12 * r3 + t22 * r4);
            double a31 = hwd * (t13 * r3 + t23 * r4);
            double a32 = hwd * (t14 * r3 + t24 * r4);

            // The second set of t-coefficients forms the load terms. a21 and a41 weight the
            // acceleration at the start of the step, and a22 and a42 the acceleration at its end;
            // this is how the linear variation within the step enters.
            r1 = (2.0 * h * h - 1) / (wp3 * dt);
            r2 = 2.0 * h / (wp3 * dt);
            t11 = r1 + h / wp;
            t21 = r2 + 1.0 / wp;
            double t31 = -r2;
            t12 = -r1;
            t22 = -r2;
            double t32 = r2 - 1.0 / wp;
            r1 = h / (wp * dt);
            r2 = 1.0 / (wp * dt);
            t13 = -r1 - 1.0 / omg;
            t23 = -r2;
            double t41 = r2;
            t14 = r1;
            t24 = r2;
            double t42 = -r2;

            double a21 = hwd * (t11 * r3 + t21 * r4) + t31;
            double a22 = hwd * (t12 * r3 + t22 * r4) + t32;
            double a41 = hwd * (t13 * r3 + t23 * r4) + t41;
            double a42 = hwd * (t14 * r3 + t24 * r4) + t42;

            double[] d = new double[n];
            double[] v = new double[n];
            double[] a = new double[n];
            // The oscillator starts at rest, so the first sample of each output is 0 and acc[0]
            // enters only as the start-of-step term of the first step.
            d[0] = 0.0;
            v[0] = 0.0;
            a[0] = 0.0;

            double dp = 0.0;
            double vp = 0.0;

            // a[i] = −ω²d − 2hωv, which by the equation of motion equals the relative acceleration
            // plus the ground acceleration, that is, the absolute response.
            for (int i = 1; i < n; i++)
            {
                double di = a11 * dp + a12 * vp + a21 * acc[i - 1] + a22 * acc[i];
                double vi = a31 * dp + a32 * vp + a41 * acc[i - 1] + a42 * acc[i];
                d[i] = di;
                v[i] = vi;
                a[i] = -wp * di - d2h * vi;
                dp = di;
                vp = vi;
            }

            return new List<double[]> { d, v, a };
        }

        /// <summary>
        /// 絶対加速度応答スペクトル、相対速度応答スペクトル、変位応答スペクトルを求める。
        /// </summary>
        /// <param name="dt">地震波のサンプリング間隔（秒）</param>
        /// <param name="h">減衰定数</param>
        /// <param name="prd">周期の配列</param>
        /// <param name="acc">地震波加速度（cm/sec/sec）</param>
        /// <returns>list[0]=最大相対変位（cm）, list[1]=最大相対速度（cm/sec）, list[2]=最大絶対加速度（cm/sec/sec）</returns>
        public static List<double[]> ResponseSpectrum(double dt, double h, double[] prd, double[] acc)
        {
            // For each period, the peak absolute values of NigamJennings' relative displacement,
            // relative velocity and absolute acceleration become sd, sv and sa. One full time
            // integration runs per period.
            int n = acc.Length;
            int np = prd.Length;

            if (np <= 0 || n <= 0 || dt <= 0.0) return null;

            double[] sd = new double[np];
            double[] sv = new double[np];
            double[] sa = new double[np];

            for (int j = 0; j < np; j++)
            {
                // A non-positive period skips integration: sd and sv are set to 0 and sa to the
                // peak |acc|, the limit a rigid oscillator reaches.
                if (prd[j] <= 0.0)
                {
                    double a = 0.0;
                    for (int i = 0; i < n; i++)
                    {
                        if (a < Math.Abs(acc[i])) a = Math.Abs(acc[i]);
                    }
                    sd[j] = 0.0;
                    sv[j] = 0.0;
                    sa[j] = a;

                }
                else
                {
                    double smax = 0.0;
                    double vmax = 0.0;
                    double amax = 0.0;
                    // ω = 2π/T; a 0.5 s period gives ω ≈ 12.566 rad/s.
                    double omg = 2.0 * Math.PI / prd[j];
                    List<double[]> wl = NigamJennings(omg, h, dt, acc);

                    for (int i = 0; i < n; i++)
                    {
                        if (smax < Math.Abs(wl[0][i])) smax = Math.Abs(wl[0][i]);
                        if (vmax < Math.Abs(wl[1][i])) vmax = Math.Abs(wl[1][i]);
                        if (amax < Math.Abs(wl[2][i])) amax = Math.Abs(wl[2][i]);
                    }
                    sd[j] = smax;
                    sv[j] = vmax;
                    sa[j] = amax;
                }
            }
            return new List<double[]> { sd, sv, sa };
        }

        /// <summary>
        /// X方向及びY方向地震波による絶対加速度応答スペクトル、相対速度応答スペクトル、変位応答スペクトルを求める。
        /// </summary>
        /// <param name="dt">地震波のサンプリング間隔（秒）</param>
        /// <param name="h">減衰定数</param>
        /// <param name="prd">周期の配列</param>
        /// <param name="x">X方向地震波加速度（cm/sec/sec）</param>
        /// <param name="y">Y方向地震波加速度（cm/sec/sec）</param>
        /// <returns>list[0]=最大相対変位（cm）, list[1]=最大相対速度（cm/sec）, list[2]=最大絶対加速度（cm/sec/sec）</returns>
        public static List<double[]> ResponseSpectrum2d(double dt, double h, double[] prd, double[] x, double[] y)
        {
            // n comes from x alone, so y must be at least as long as x. Peaks are taken of the
            // vector magnitude sqrt(x² + y²) at each instant, not of each component separately.
            int n = x.Length;
            int np = prd.Length;

            if (np <= 0 || n <= 0 || dt <= 0.0) return null;

            double[] sd = new double[np];
            double[] sv = new double[np];
            double[] sa = new double[np];

            for (int j = 0; j < np; j++)
            {
                if (prd[j] <= 0.0)
                {
                    double a = 0.0;
                    for (int i = 0; i < n; i++)
                    {
                        double p = Math.Sqrt(x[i] * x[i] + y[i] * y[i]);
                        if (a < p) a = p;
                    }
                    sd[j] = 0.0;
                    sv[j] = 0.0;
                    sa[j] = a;

                }
                else
                {
                    double smax = 0.0;
                    double vmax = 0.0;
                    double amax = 0.0;
                    double omg = 2.0 * Math.PI / prd[j];
                    // Both components run through the same oscillator independently and are
                    // combined sample by sample, so each peak is the largest combined response at
                    // any single instant.
                    List<double[]> xl = NigamJennings(omg, h, dt, x);
                    List<double[]> yl = NigamJennings(omg, h, dt, y);

                    for (int i = 0; i < n; i++)
                    {
                        double p = Math.Sqrt(xl[0][i] * xl[0][i] + yl[0][i] * yl[0][i]);
                        if (smax < p) smax = p;
                        p = Math.Sqrt(xl[1][i] * xl[1][i] + yl[1][i] * yl[1][i]);
                        if (vmax < p) vmax = p;
                        p = Math.Sqrt(xl[2][i] * xl[2][i] + yl[2][i] * yl[2][i]);
                        if (amax < p) amax = p;

                    }
                    sd[j] = smax;
                    sv[j] = vmax;
                    sa[j] = amax;
                }
            }
            return new List<double[]> { sd, sv, sa };
        }

        /// <summary>
        /// エネルギースペクトルを求める。
        /// </summary>
        /// <param name="dt">地震波のサンプリング間隔（秒）</param>
        /// <param name="h">減衰定数</param>
        /// <param name="prd">周期の配列</param>
        /// <param name="acc">地震波加速度（cm/sec/sec）</param>
        /// <returns>エネルギースペクトル</returns>
        public static double[] EnergySpectrum(double dt, double h, double[] prd, double[] acc)
        {
            // For each positive period, sums −acc·v·dt over the record. This is the work the
            // ground does on a unit-mass oscillator, converted to the equivalent velocity
            // sqrt(2·sum). Non-positive periods give 0.
            int n = acc.Length;
            int np = prd.Length;

            if (np <= 0 || n <= 0 || dt <= 0.0) return null;

            double[] spe = new double[np];

            for (int j = 0; j < np; j++)
            {
                if (prd[j] <= 0.0)
                {
                    spe[j] = 0.0;
                }
                else
                {
                    double omg = 2.0 * Math.PI / prd[j];
                    List<double[]> wl = NigamJennings(omg, h, dt, acc);
                    double sum = 0.0;
                    for (int i = 0; i < n; i++)
                    {
                        sum = sum - acc[i] * wl[1][i] * dt;
                    }
                    spe[j] = Math.Sqrt(2.0 * sum);
                }
            }
            return spe;
        }

        /// <summary>
        /// JMAフィルタを計算する。
        /// </summary>
        /// <param name="nf">周波数の数</param>
        /// <param name="df">周波数刻み</param>
        /// <param name="f0">ローカットフィルタの特性値（通常0.5Hz）</param>
        /// <param name="fc">ハイカット型フィルタの特性値（通常10Hz）</param>
        /// <param name="fk">周期効果フィルタの特性値（通常1）</param>
        /// <returns>JMAフィルタ</returns>
        public static double[] JMAFilter(int nf, double df, double f0, double fc, double fk)
        {
            // The weight at f = df·j is a product of three factors. Index 0 is set to 0, which
            // also avoids the division by f in the period factor.
            double[] ac = { 0.000155, 0.00134, 0.009664, 0.0557, 0.241, 0.694, 1.0 };

            double[] fwt = new double[nf];
            fwt[0] = 0.0;
            for (int j = 1; j < nf; j++)
            {
                double f = df * j;
                // The seven ac coefficients are evaluated as a sixth-degree polynomial in t =
                // (f/fc)² by Horner's rule, and the high-cut factor is 1/sqrt of that polynomial.
                double t = (f / fc) * (f / fc);

                double y = ac[0];
                for (int i = 1; i < 7; i++)
                {
                    y = y * t + ac[i];
                }
                y = 1.0 / Math.Sqrt(y);
                // w1 = sqrt(fk/f) is the period-effect factor; it grows as the frequency falls.
                double w1 = Math.Sqrt(fk / f);

                double w2 = df * j / f0;

                // The low-cut factor is sqrt(1 − e^{−(f/f0)³}), since Math.Pow(−w2, 3) equals
                // −w2³; above w2 = 2.641 it is taken as 1. At f = f0 it is sqrt(1 − e^{−1}) ≈
                // 0.795.
                double w3 = w2 > 2.641 ? 1.0 : Math.Sqrt(1 - Math.Exp(Math.Pow(-w2, 3)));

                fwt[j] = w3 * w1 * y;
            }
            return fwt;
        }

        /// <summary>
        /// バターワースフィルタ特性のハイパスを発生させる
        /// </summary>
        /// <param name="nf">周波数の数</param>
        /// <param name="df">周波数刻み（1/(dt*n)）</param>
        /// <param name="fc">フィルタのカットオフ（ただしフィルタの減衰特性における-3dBのポイント）</param>
        /// <param name="nbut">バターワースフィルタのパラメータで通常6。大きいほど急峻なフィルタ特性になる</param>
        /// <returns>フィルタ特性</returns>
        public static double[] HighPassButterworth(int nf, double df, double fc, int nbut = 6)
        {
            // Gain is sqrt(t/(1+t)) with t = (f/fc)^(2·nbut): 0 at f = 0, sqrt(0.5) ≈ 0.707 at f =
            // fc, and near 1 above fc. With nbut = 6 and f = fc/2, t = 2^−12 and the gain is about
            // 0.0156.
            double[] hp = new double[nf];

            for (int i = 0; i < nf; i++)
            {
                double t = Math.Pow(df * i / fc, nbut + nbut);
                hp[i] = Math.Sqrt(t / (1.0 + t));
            }
            return hp;
        }

        /// <summary>
        /// バターワースフィルタ特性のローパスを発生させる
        /// </summary>
        /// <param name="nf">周波数の数</param>
        /// <param name="df">周波数刻み</param>
        /// <param name="fc">フィルタのカットオフ</param>
        /// <param name="nbut">バターワースフィルタのパラメータで通常6。大きいほど急峻なフィルタ特性になる</param>
        /// <returns>フィルタ特性</returns>
        public static double[] LowPassButterworth(int nf, double df, double fc, int nbut = 6)
        {
            // Gain is sqrt(1/(1+t)) with the same t: 1 at f = 0, about 0.707 at f = fc, and
            // falling faster for larger nbut. At f = 2·fc with nbut = 6 the gain is about 0.0156.
            double[] lp = new double[nf];

            for (int i = 0; i < nf; i++)
            {
                lp[i] = Math.Sqrt(1.0 / (1.0 + Math.Pow(df * i / fc, nbut + nbut)));
            }
            return lp;
        }

        /// <summary>
        /// テーパー長さntのテーパー関数を発生させる。
        /// </summary>
        /// <param name="nn">データ数</param>
        /// <param name="nt">テーパー長さ</param>
        /// <param name="type">1=cosine-taper, それ以外=線形-taper</param>
        /// <returns>テーパー関数</returns>
        public static double[] TaperWindow(int nn, int nt, int type = 0)
        {
            // Returns nn weights that rise over the first nt samples, fall symmetrically over the
            // last nt, and hold 1 in between; the first and last samples are 0. With nt = 4 the
            // cosine ramp is 0, 0.146, 0.5, 0.854 and the linear ramp is 0, 0.25, 0.5, 0.75.
            double[] t = new double[nn];

            int j;
            switch (type)
            {
                case 1:
                    j = nn - 1;
                    for (int i = 0; i < nt; i++, j--)
                    {
                        double d = Math.PI * i / nt;
                        t[i] = (1.0 - Math.Cos(d)) * 0.5;
                        t[j] = t[i];
                    }
                    break;
                default:
                    j = nn - 1;
                    for (int i = 0; i < nt; i++, j--)
                    {
                        t[i] = (double)i / nt;
                        t[j] = t[i];
                    }
                    break;
            }

            // Samples nt … nn−nt−1 get full weight; this loop runs only when nn exceeds 2·nt.
            for (int i = nt; i < nn - nt; i++) t[i] = 1.0;

            return t;
        }

        /// <summary>
        /// JMA計測震度を求める（1区間）
        /// </summary>
        /// <param name="dt">サンプリング間隔</param>
        /// <param name="acc">JMAフィルタを通す前の波形（最大3成分）</param>
        /// <returns>計測震度</returns>
        public static double JMASeismicIntensitySegment(double dt, List<double[]> acc)
        {
            // Every component must hold at least acc[0].Length samples. Up to three components are
            // used and any beyond the third are ignored. The record is padded to a power of two nn
            // of at least 8, with df = 1/(dt·nn).
            int n = acc[0].Length;
            int nn = 8;
            while (nn < n) nn += nn;
            int nfrq = nn / 2;
            double df = 1.0 / (dt * nn);

            // 周波数特性は最少では50% point limit ~ 3.1 Hz であるから、
            //周波数特性が0以外となるのは3.1 *4に相当する12Hz程度までなので、
            //nf程度の半分で近似して精度は問題ない。
            double[] bp = JMAFilter(nfrq, df, 0.5, 10, 1);


            double[] x = new double[nn];
            double[] y = new double[nn];
            double[] aii = new double[nn];

            int a_len = Math.Min(acc.Count, 3);

            for (int i = 0; i < n; i++) aii[i] = 0.0;

            // Each component is transformed with ind −1, weighted by the JMA filter on bins 1 …
            // nfrq−1, mirrored as conjugates and transformed back with ind 1, leaving the filtered
            // waveform in x. Its square is added to aii, so after the loop aii holds the squared
            // vector amplitude.
            for (int ia = 0; ia < a_len; ia++)
            {
                for (int i = 0; i < n; i++)
                {
                    x[i] = acc[ia][i];
                    y[i] = 0.0;
                }
                for (int i = n; i < nn; i++)
                {
                    x[i] = 0.0;
                    y[i] = 0.0;
                }
                if (Fft(nn, x, y, -1) != 0) throw new Exception("JMASeismicIntensitySegment: Error in Fft.");

                // Zeroing the DC and Nyquist bins removes the record's mean; the filter itself is
                // also 0 at f = 0.
                x[0] = 0.0;
                y[0] = 0.0;
                x[nfrq] = 0.0;
                y[nfrq] = 0.0;

                int jj = nn - 1;
                for (int i = 1; i < nfrq; i++)
                {
                    x[i] *= bp[i];
                    y[i] *= bp[i];
                    x[jj] = x[i];
                    y[jj] = -y[i];
                    jj--;
                }
                if (Fft(nn, x, y, 1) != 0) throw new Exception("JMASeismicIntensitySegment: Error in Fft.");

                for (int i = 0; i < n; i++) aii[i] += x[i] * x[i];
            }

            // aii becomes the vector magnitude, and its peak ah is the upper bracket for the
            // search; the lower bracket al starts at 0.
            double al = 0.0;
            double ah = 0.0;
            double ax = 0.0;
            for (int i = 0; i < n; i++)
            {
                aii[i] = Math.Sqrt(aii[i]);
                ah = ah > aii[i] ? ah : aii[i];
            }

            // Bisection for the level ax at which the total time at or above it is 0.3 s. It stops
            // when the bracket half-width falls below 0.0001, when the time is within 0.0001 s of
            // 0.3, or after 99 passes.
            for (int i = 1; i < 100; i++)
            {
                ax = al + (ah - al) / 2;                 // 上限と下限のほぼ中央をとる
                if (Math.Abs(ax - al) < 0.0001) break;   // 非常に近くなったら終了する

                double p = 0.0;
                bool above = aii[0] >= ax;

                // p accumulates time at or above ax. A step that stays above adds a whole dt, and
                // a step that crosses ax adds the linearly interpolated fraction. Rising from 1 to
                // 3 across ax = 2 with dt = 0.01 adds 0.005 s.
                for (int j = 1; j < n; j++)
                {
                    if (aii[j] >= ax)
                    {
                        p += (above ? dt : (aii[j] - ax) / (aii[j] - aii[j - 1]) * dt);
                        above = true;
                    }
                    else
                    {
                        if (above)
                        {
                            p += (aii[j - 1] - ax) / (aii[j - 1] - aii[j]) * dt;
                        }
                        above = false;
                    }
                }

                // 0.3秒の付近になったら 終了する
                if (Math.Abs(p - 0.3) < 0.0001) break;

                // More than 0.3 s above the level means the level is too low, so the lower bound
                // rises; otherwise the upper bound falls.
                if (p > 0.3) al = ax;
                else ah = ax;

            }

            // Intensity is 2·log10(ax) + 0.94; ax = 100 gives 4.94. An all-zero record leaves ax
            // at 0 and yields negative infinity.
            return 2 * Math.Log10(ax) + 0.94;
        }

        /// <summary>
        /// JMA計測震度を求める（30秒ごとに前後5秒以上のテーパー区間を付けて区切り、最大値をとる）
        /// </summary>
        /// <param name="dt">サンプリング間隔</param>
        /// <param name="acc">加速度波形（最大3成分）</param>
        /// <returns>計測震度</returns>
        public static double JMASeismicIntensity(double dt, List<double[]> acc)
        {
            // Cuts the record into 30 s pieces, each with at least 5 s of tapered context on both
            // sides, and returns the largest segment intensity. With dt = 0.01, ns = 500 and n0 =
            // 3000, so 4000 samples round up to nn = 4096.
            double tbeg = 5;
            double tlen = 30;
            int a_len = Math.Min(acc.Count, 3);
            int n = acc[0].Length;
            int ns = (int)(tbeg / dt);
            int n0 = (int)(tlen / dt);
            int nn = ns + n0 + ns;
            int nbase = 8;
            for (; ; )
            {
                if (nbase >= nn) break;
                nbase += nbase;
            }
            nn = nbase;

            int nx = (nn - n0) / 2;
            // nx = (nn − n0)/2 is 548 in that example. A cosine taper of nx samples at both ends
            // leaves n0 samples at full weight when nn − n0 is even, so each 30 s core is
            // unweighted while its context fades to 0.
            double[] itp = TaperWindow(nn, nx, 1);

            double im_max = 0.0;
            // count = ceil(n/n0); with n = 7000 and n0 = 3000 there are 3 segments.
            int count = (n - 1) / n0 + 1;
            for (int i = 0; i < count; i++)
            {
                List<double[]> b = new List<double[]>();

                for (int i2 = 0; i2 < a_len; i2++)
                {
                    double[] x = new double[nn];
                    // Segment i's core starts at i·n0, so its window begins nx samples earlier.
                    // Positions before 0 or past the end are filled with 0, and the rest are
                    // multiplied by the taper.
                    int k = i * n0 - nx;
                    for (int j = 0; j < nn; j++)
                    {
                        x[j] = (0 <= k && k < n) ? (itp[j] * acc[i2][k]) : 0.0;
                        k++;
                    }
                    b.Add(x);
                }

                double im = JMASeismicIntensitySegment(dt, b);
                if (im_max < im) im_max = im;
            }
            return im_max;
        }

        /// <summary>
        /// 応答スペクトルから疑似速度応答スペクトルとスペクトル強度を求める
        /// </summary>
        /// <param name="dt">計測値のサンプリング間隔</param>
        /// <param name="h">減衰定数</param>
        /// <param name="acc">加速度波形</param>
        /// <param name="np">デフォルト41</param>
        /// <param name="plwr">周期の最小値 デフォルト = 0.1</param>
        /// <param name="pupr">周期の最大値 デフォルト = 2.5</param>
        /// <returns>スペクトル強度SI値</returns>
        public static double SpectrumIntensity(double dt, double h, double[] acc, int np = 41, double plwr = 0.1, double pupr = 2.5)
        {
            // Periods are spaced geometrically; with the defaults (41 periods from 0.1 to 2.5 s)
            // each is about 1.084 times the previous one.
            double[] prd = GeometricSequence(np, plwr, pupr);
            List<double[]> rs = ResponseSpectrum(dt, h, prd, acc);
            // Pseudo-velocity is Sd·2π/T from the displacement spectrum, and consecutive values
            // are integrated over period by the trapezoidal rule. The result is that raw integral,
            // in cm when acc is in cm/s².
            double f, f_old = rs[0][0] * 2.0 * Math.PI / prd[0];
            double si = 0;
            for (int j = 1; j < np; j++)
            {
                f = rs[0][j] * 2.0 * Math.PI / prd[j];
                si += (f + f_old) * (prd[j] - prd[j - 1]) / 2.0;
                f_old = f;
            }
            return si;
        }

        /// <summary>
        /// 数列を作成する 数列の要素数と下端・上端値を指定して作成する。
        /// </summary>
        /// <param name="ns">数列の要素数</param>
        /// <param name="slower">数列の下端値</param>
        /// <param name="supper">数列の上端値</param>
        /// <param name="seq">数列の種類　Arithmetic(等差数列), Geometric(等比数列)</param>
        /// <returns>数列</returns>
        public static double[] NumberSequence(int ns, double slower, double supper, Sequence seq)
        {
            // ns − 1 intervals span the range. Arithmetic with ns = 5 from 0 to 1 gives 0, 0.25,
            // 0.5, 0.75, 1; Geometric with ns = 5 from 1 to 16 uses ratio 10^(log10(16)/4) = 2,
            // giving 1, 2, 4, 8, 16.
            double[] sn = new double[ns];
            double hset, rset;
            switch (seq)
            {
                case Sequence.Arithmetic:
                    hset = (supper - slower) / (ns - 1);
                    for (int i = 0; i < ns; i++)
                    {
                        sn[i] = slower + hset * i;
                    }
                    break;
                case Sequence.Geometric:
                    // The logarithm needs slower and supper non-zero and of the same sign. Values
                    // come from repeated multiplication, so the last can differ from supper by
                    // rounding.
                    rset = Math.Pow(10, Math.Log10(supper / slower) / (ns - 1));
                    sn[0] = slower;
                    for (int i = 1; i < ns; i++)
                    {
                        sn[i] = sn[i - 1] * rset;
                    }
                    break;
            }
            // Any other Sequence value leaves the array all zeros.
            return sn;
        }

        /// <summary>
        /// 等比数列を作成する 数列の要素数と下端・上端値を指定して作成する。
        /// </summary>
        /// <param name="ns">数列の要素数</param>
        /// <param name="slower">数列の下端値</param>
        /// <param name="supper">数列の上端値</param>
        /// <returns>等比数列</returns>
        public static double[] GeometricSequence(int ns, double slower, double supper)
        {
            // Same computation as the Geometric case of NumberSequence.
            double[] sn = new double[ns];
            double rset = Math.Pow(10, Math.Log10(supper / slower) / (ns - 1));
            sn[0] = slower;
            for (int i = 1; i < ns; i++)
            {
                sn[i] = sn[i - 1] * rset;
            }
            return sn;
        }

        /// <summary>
        /// ラグランジュ補間
        /// </summary>
        /// <param name="xa">既知の値のx座標</param>
        /// <param name="ya">既知の値のy座標</param>
        /// <param name="x">補間したい箇所のx座標</param>
        /// <returns>補間値</returns>
        public static double LagrangeInterpolation(double[] xa, double[] ya, double x)
        {
            // Evaluates at x the polynomial of degree n−1 through all points, adding ya[i] times
            // the product over j ≠ i. Cost grows as n². Repeated xa values divide by zero, and ya
            // must be at least as long as xa. For points (0,0), (1,1), (2,4) and x = 3 the result
            // is 9.
            int n = xa.Length;
            double y = 0.0;
            for (int i = 0; i < n; i++)
            {
                double p = 1;
                for (int j = 0; j < n; j++)
                {
                    if (i != j) p = p * (x - xa[j]) / (xa[i] - xa[j]);
                }
                y += p * ya[i];
            }
            return y;
        }

        /// <summary>
        /// 計測波またはHusid波の持続時間（秒）を求める
        /// </summary>
        /// <param name="dt">計測データのサンプリング間隔（秒）</param>
        /// <param name="acc">計測波の場合の加速度</param>
        /// <returns>継続時間（秒）</returns>
        public static double Duration(double dt, double[] acc)
        {
            // Uses the normalised Husid curve. i is the first sample above 0.05 and j the last
            // below 0.95 (found scanning backward), and the result is their gap in seconds: with
            // dt = 0.01, i = 120 and j = 870 give 7.5 s.
            int n = acc.Length;

            double[] hs = HusidFunction(dt, acc, true);

            int i;
            for (i = 0; i < n; i++) if (hs[i] > 0.05) break;

            int j;
            for (j = n - 1; j >= 0; j--) if (hs[j] < 0.95) break;

            return (j - i) * dt;
        }

        /// <summary>
        /// 多入力1出力または多入力多出力のHusid波の継続時間（秒）を求める
        /// </summary>
        /// <param name="dt">波のサンプリング間隔（秒）</param>
        /// <param name="acc">入力した波（要素数は入力数）</param>
        /// <returns>継続時間（秒）</returns>
        public static double Duration(double dt, List<double[]> acc)
        {
            // Components may differ in length; only the shortest length is used.
            int n = acc.Count;
            int nn = acc[0].Length;
            for (int i = 1; i < n; i++) if (nn > acc[i].Length) nn = acc[i].Length;

            double[] hsum = new double[nn];
            // Unnormalised Husid curves are summed, so components with more energy weigh more. The
            // sum is then divided by its last value, so it ends at 1, before the same 0.05 and
            // 0.95 search.
            for (int i = 0; i < n; i++)
            {
                double[] hs = HusidFunction(dt, acc[i], false);
                for (int j = 0; j < nn; j++) hsum[j] += hs[j];
            }
            for (int j = 0; j < nn; j++) hsum[j] /= hsum[nn - 1];
            int ix;
            for (ix = 0; ix < nn; ix++) if (hsum[ix] > 0.05) break;

            int jx;
            for (jx = nn - 1; jx >= 0; jx--) if (hsum[jx] < 0.95) break;

            return (jx - ix) * dt;
        }

        /// <summary>
        /// フーリエ変換を用いて速度および変位を求める
        /// </summary>
        /// <param name="dt">データのサンプリング間隔（秒）</param>
        /// <param name="nbut">バターワースハイパスフィルタのパラメータで通常6。大きいほど急峻なフィルタ特性になる</param>
        /// <param name="fc">バターワースハイパスフィルタの特性値</param>
        /// <param name="acc">加速度</param>
        /// <returns>list[0]=速度, list[1]=変位</returns>
        public static List<double[]> IntegrationFft(double dt, int nbut, double fc, double[] acc)
        {
            // Velocity and displacement come from dividing the spectrum by iω and (iω)². Padding
            // and transforms follow the class pattern, and the results are cut back to the
            // original n samples.
            int n = acc.Length;
            int nn = 8;
            while (nn < n) nn += nn;
            int nfrq = nn / 2;
            double df = 1.0 / (dt * nn);

            double[] xr = new double[nn];
            double[] xi = new double[nn];
            double[] vr = new double[nn];
            double[] vi = new double[nn];
            double[] dr = new double[nn];
            double[] di = new double[nn];

            double[] hp = HighPassButterworth(nfrq, df, fc, nbut);

            for (int i = 0; i < n; i++)
            {
                xr[i] = acc[i];
                xi[i] = 0.0;
            }
            for (int i = n; i < nn; i++)
            {
                xr[i] = 0.0;
                xi[i] = 0.0;
            }
            if (Fft(nn, xr, xi, -1) != 0) throw new Exception("IntegrateFft: Error in Fft.");

            // For bin i with ω = 2π·df·i, (xr + i·xi)/(iω) gives vr = xi/ω and vi = −xr/ω, and
            // dividing by (iω)² = −ω² gives dr = −xr/ω² and di = −xi/ω². The high-pass weight is
            // applied first, damping the 1/ω and 1/ω² growth at low frequency.
            double omg = 2.0 * Math.PI * df;
            int kk = nn - 1;
            for (int i = 1; i < nfrq; i++)
            {
                double xru = xr[i] * hp[i];
                double xiu = xi[i] * hp[i];
                double omgu = omg * i;
                vr[i] = xiu / omgu;
                vi[i] = -xru / omgu;
                dr[i] = -xru / (omgu * omgu);
                di[i] = -xiu / (omgu * omgu);
                vr[kk] = vr[i];
                vi[kk] = -vi[i];
                dr[kk] = dr[i];
                di[kk] = -di[i];
                kk--;
            }
            // DC and Nyquist are zeroed; bin 0 would divide by ω = 0. Both outputs therefore have
            // zero mean over the padded length.
            vr[0] = 0.0;
            vi[0] = 0.0;
            vr[nn / 2] = 0.0;
            vi[nn / 2] = 0.0;
            dr[0] = 0.0;
            di[0] = 0.0;
            dr[nn / 2] = 0.0;
            di[nn / 2] = 0.0;

            // ind 1 does not divide, which pairs with the ind −1 pass that already divided by nn.
            if (Fft(nn, vr, vi, 1) != 0) throw new Exception("IntegrateFft: Error in Fft.");
            if (Fft(nn, dr, di, 1) != 0) throw new Exception("IntegrateFft: Error in Fft.");

            double[] v = new double[n];
            double[] d = new double[n];
            for (int i = 0; i < n; i++)
            {
                v[i] = vr[i];
                d[i] = dr[i];
            }

            return new List<double[]> { v, d };
        }

        /// <summary>
        /// Husid線図を求める
        /// </summary>
        /// <param name="dt">計測値のサンプリング間隔</param>
        /// <param name="acc">加速度</param>
        /// <param name="normalize">Husid法で最終値で割って正規化するか</param>
        /// <returns>Husid線図</returns>
        public static double[] HusidFunction(double dt, double[] acc, bool normalize = true)
        {
            // Accumulates (π/2g)·Σacc²·dt, the cumulative Arias-intensity form, with g in cm/s².
            // Normalising divides by the final value so the curve ends at 1; an all-zero record
            // then gives NaN throughout.
            int n = acc.Length;
            double[] hs = new double[n];   // h is Husid Function
            double gdt = Math.PI / (2.0 * GRAVITY) * dt;                     // 重力加速度g＝980.665cm/s2
            double area = 0.0;

            for (int i = 0; i < n; i++)
            {
                area += acc[i] * acc[i] * gdt;
                hs[i] = area;
            }
            if (normalize)
            {
                for (int i = 0; i < n; i++) hs[i] /= hs[n - 1];
            }

            return hs;
        }

        /// <summary>
        /// 高橋・Nigam -Jennings法で速度および変位を求める
        /// </summary>
        /// <param name="dt">データのサンプリング間隔（秒）</param> 
        /// <param name="acc">加速度</param>
        /// <param name="fv">速度応答の刺激関数の特性をもつ単進系振動子の特性値</param>
        /// <param name="hv">速度応答の刺激関数の特性をもつ単進系振動子の減衰定数</param>
        /// <param name="fd">変位応答の刺激関数の特性をもつ単進系振動子の特性値</param>
        /// <param name="hd">変位応答の刺激関数の特性をもつ単進系振動子の減衰定数</param>
        /// <returns>list[0]=速度, list[1]=変位</returns>
        public static List<double[]> IntegrationSdof(double dt, double[] acc, double fv = 1.0, double hv = 4.0, double fd = 0.1, double hd = 0.7071)
        {
            // Velocity comes from a heavily damped oscillator (default 1 Hz, h = 4): its relative
            // displacement times −2hω is returned as velocity. Displacement comes from a second
            // oscillator (default 0.1 Hz, h = 0.7071), whose negated relative displacement is
            // returned.
            int n = acc.Length;

            double omg = fv * Math.PI * 2.0;
            double h = hv;
            List<double[]> wl = NigamJennings(omg, h, dt, acc);

            double[] v = new double[n];
            // With the defaults, 2hω = 2·4·2π ≈ 50.27.
            double d2h = 2.0 * h * omg;
            for (int i = 0; i < n; i++)
            {
                v[i] = -wl[0][i] * d2h;
            }

            //  ローパスフィルタの積分計算

            omg = fd * Math.PI * 2.0;
            // omg has just been reset from fd for the second oscillator, and h is reset here, so
            // the second NigamJennings call uses the displacement oscillator's values.
            h = hd;
            wl = NigamJennings(omg, h, dt, acc);

            double[] d = new double[n];
            for (int i = 0; i < n; i++)
            {
                d[i] = -wl[0][i];
            }

            return new List<double[]> { v, d };
        }

        /// <summary>
        /// ２次のローパスフィルタを２回かけて積分を行う。
        /// （主働系の形で計算が全部含まれている方法）
        /// </summary>
        /// <param name="dt">データのサンプリング間隔（秒）</param>
        /// <param name="acc">加速度</param>
        /// <param name="f0">ローパスフィルタのカットオフ振動数</param>
        /// <returns>list[0]=速度, list[1]=変位</returns>
        public static List<double[]> IntegrationLatice(double dt, double[] acc, double f0 = 0.1)
        {
            // Runs the same second-order recursive filter twice, acceleration to velocity and then
            // that velocity to displacement, both with cutoff f0.
            double[] v = LatticeFilter(dt, acc, f0);
            double[] d = LatticeFilter(dt, v, f0);

            return new List<double[]> { v, d };
        }

        /// <summary>
        /// ２次のローパスフィルタを１回かける。
        /// （主働系の形で計算が全部含まれている方法）
        /// </summary>
        /// <param name="dt">データのサンプリング間隔（秒）</param>
        /// <param name="acc">加速度</param>
        /// <param name="f0">ローパスフィルタのカットオフ振動数</param>
        /// <returns>速度または変位</returns>
        public static double[] LatticeFilter(double dt, double[] acc, double f0 = 0.1)
        {
            // At least two samples are needed, because the first two outputs are seeded from
            // acc[0] and acc[1].
            int n = acc.Length;

            // The coefficients depend only on w·dt. With f0 = 0.1 and dt = 0.01, w·dt ≈ 0.00628
            // and c1 ≈ 0.00498, close to dt/2.
            double w = f0 * Math.PI * 2;
            double w2 = w * w * dt * dt;

            double mll = 12.0 + 7.5852 * w * dt + w2;
            double c1 = 6.0 * dt / mll;
            double c2 = -(12.0 - 5.0 * w2) / (12.0 + w2);
            double c3 = (12.0 - 7.5852 * w * dt + w2) / mll;
            // c2 is scaled by (1 + c3) only after c3 is known, so the order of these assignments
            // matters.
            c2 = c2 * (1.0 + c3);

            double dn = c1 * acc[0];
            double dnn = c1 * acc[1] - c2 * dn;

            double[] d = new double[n];
            d[0] = dn;
            d[1] = dnn;
            for (int i = 2; i < n; i++)
            {
                // Second-order recursion: the input enters as the centred difference acc[i] −
                // acc[i−2], and the two previous outputs are fed back through c2 and c3.
                d[i] = c1 * (acc[i] - acc[i - 2]) - c2 * dnn - c3 * dn;
                dn = dnn;
                dnn = d[i];
            }
            return d;
        }

        /// <summary>
        /// 台形法で速度および変位を求める
        /// </summary>
        /// <param name="dt">計測値のサンプリング間隔（秒）</param> 
        /// <param name="acc">加速度</param>
        /// <param name="target">ベースラインの当てはめ対象．0=>速度，それ以外=>変位</param>
        /// <param name="order">ベースラインに当てはめる多項式の次数</param>
        /// <returns>list[0]=速度, list[1]=変位</returns>
        public static List<double[]> IntegrationTrapezoid(double dt, double[] acc, int target, int order)
        {
            // Trapezoidal rule: each step adds the mean of two neighbouring samples times dt. With
            // acc 0 then 2 and dt = 0.01, vel[1] = 0.01.
            int n = acc.Length;

            double dt2 = dt / 2.0;
            double[] vel = new double[n];
            double[] dsp = new double[n];

            vel[0] = 0.0;
            for (int i = 1; i < n; i++)
            {
                vel[i] = vel[i - 1] + (acc[i - 1] + acc[i]) * dt2;
            }

            // target 0 removes the polynomial trend from velocity and then integrates to
            // displacement. Any other value integrates first, removes the trend from displacement,
            // and rebuilds velocity from it by central differences. An order of 0 or less leaves
            // the trend in place.
            if (target == 0)
            {
                BaselineCorrectionPolynomial(order, vel);
                dsp[0] = 0.0;
                for (int i = 1; i < n; i++)
                {
                    dsp[i] = dsp[i - 1] + (vel[i - 1] + vel[i]) * dt2;
                }
            }
            else
            {
                dsp[0] = 0.0;
                for (int i = 1; i < n; i++)
                {
                    dsp[i] = dsp[i - 1] + (vel[i - 1] + vel[i]) * dt2;
                }
                BaselineCorrectionPolynomial(order, dsp);
                vel = Differentiation(dt, dsp);
            }

            return new List<double[]> { vel, dsp };
        }

        /// <summary>
        /// 台形法で速度および変位を求め、変位のベースラインを補正する。
        /// </summary>
        /// <param name="dt">計測値のサンプリング間隔（秒）</param> 
        /// <param name="acc">加速度</param>
        /// <param name="ibase">ベースライン補正の種類</param>
        /// <returns>list[0]=速度, list[1]=変位</returns>
        public static List<double[]> IntegrationTrapezoidOld(double dt, double[] acc, int ibase)
        {
            // Integrates twice by the trapezoidal rule, then corrects displacement according to
            // ibase; values other than 1 to 4 leave it uncorrected. Velocity is always rebuilt by
            // central differences of the final displacement.
            int n = acc.Length;

            double dt2 = dt / 2.0;
            double[] vel = new double[n];
            double[] dsp = new double[n];

            vel[0] = 0.0;
            dsp[0] = 0.0;
            for (int i = 1; i < n; i++)
            {
                vel[i] = vel[i - 1] + (acc[i - 1] + acc[i]) * dt2;
                dsp[i] = dsp[i - 1] + (vel[i - 1] + vel[i]) * dt2;
            }

            switch (ibase)
            {
                // Case 1 fits only the head line over the whole record; case 2 fits only the tail
                // line over the whole record.
                case 1:
                    BaselineCorrectionBilinear(n, 0, dsp);
                    break;
                case 2:
                    BaselineCorrectionBilinear(0, n, dsp);
                    break;
                // Case 3 uses the record's quiet ends. The head count is the index of the first
                // sample with |acc| above 5, and the tail count is the number of samples after the
                // last such sample. With n = 1000 and crossings at 100 and 899, both counts are
                // 100. If no sample exceeds 5, the head spans the record and the tail is empty.
                case 3:
                    int k;
                    for (k = 0; k < n; k++)
                    {
                        if (Math.Abs(acc[k]) > 5.0) break;
                    }
                    int i0 = k;
                    int i1;

                    if (i0 < n)
                    {
                        for (k = n - 1; k >= 0; k--)
                        {
                            if (Math.Abs(acc[k]) > 5.0) break;
                        }
                        i1 = n - 1 - k;
                    }
                    else
                    {
                        i1 = 0;
                    }
                    BaselineCorrectionBilinear(i0, i1, dsp);
                    break;
                // Case 4 removes an eighth-degree polynomial fitted by least squares.
                case 4:
                    BaselineCorrectionPolynomial(8, dsp);
                    break;
            }

            vel = Differentiation(dt, dsp);

            return new List<double[]> { vel, dsp };
        }

        /// <summary>
        /// 中心差分法により速度から加速度近似値を得る。
        /// </summary>
        /// <param name="dt">データのサンプリング間隔（秒）</param> 
        /// <param name="vel">速度</param> 
        /// <returns>加速度近似値</returns>
        public static double[] Differentiation(double dt, double[] vel)
        {
            // Central differences inside and one-sided differences at both ends; at least two
            // samples are required. For vel 0, 1, 4 with dt = 1 the result is 1, 2, 3.
            int n = vel.Length;

            double[] a = new double[n];
            a[0] = (vel[1] - vel[0]) / dt;
            for (int i = 1; i < n - 1; i++)
            {
                a[i] = (vel[i + 1] - vel[i - 1]) * 0.5 / dt;
            }
            a[n - 1] = (vel[n - 1] - vel[n - 2]) / dt;
            return a;
        }


        /// <summary>
        /// 水平2成分の波をある角度だけ回転させる。
        /// デカルト座標系のz=0の平面上で回転（NS=y(または0度方向)，EW=x(または90度方向)）
        /// </summary>
        /// <param name="angle">回転させる角度（度）</param>
        /// <param name="x">Ｘ軸の入力波と計算結果</param>
        /// <param name="y">Ｙ軸の入力波と計算結果</param>
        public static void WaveRotation(double angle, double[] x, double[] y)
        {
            // Rotates each (x, y) pair in place by angle degrees counter-clockwise; y must be at
            // least as long as x. At 90°, (1, 0) becomes approximately (0, 1).
            int n = x.Length;
            double sin = Math.Sin(angle * DEG2RAD);
            double cos = Math.Cos(angle * DEG2RAD);

            for (int i = 0; i < n; i++)
            {
                double xa = cos * x[i] - sin * y[i];
                double ya = sin * x[i] + cos * y[i];
                x[i] = xa;
                y[i] = ya;
            }
        }

        /// <summary>
        /// バタワースフィルタ
        /// </summary>
        /// <param name="dt">計測値のサンプリング間隔</param>
        /// <param name="nbut">バターワースフィルターのパラメータで通常6。大きいほど急峻なフィルター特性になる</param>
        /// <param name="fhp">ハイパスフィルタのカットオフ周波数（0以下で適用しない）</param>
        /// <param name="flp">ローパスフィルタのカットオフ周波数（0以下で適用しない）</param>
        /// <param name="x">波</param>
        public static void BandPassFilter(double dt, int nbut, double fhp, double flp, double[] x)
        {
            // Filters x in place through the frequency domain. An fhp or flp at or below 0 skips
            // that side; with both skipped, only the mean removal below remains.
            int n = x.Length;
            int nn = 8;
            for (; ; )
            {
                if (nn >= n) break;
                nn = nn + nn;
            }
            int nfrq = nn / 2;
            double df = 1.0 / (dt * nn);

            // bp starts as all ones and is multiplied by each enabled Butterworth response. bp[0]
            // is never applied, because the DC bin is zeroed.
            double[] bp = new double[nfrq];
            bp[0] = 1.0;
            for (int i = 1; i < nfrq; i++) bp[i] = 1.0;

            if (fhp > 0.0)
            {
                // ハイパスフィルタを生成
                double[] hp = HighPassButterworth(nfrq, df, fhp, nbut);
                for (int i = 1; i < nfrq; i++) bp[i] = bp[i] * hp[i];
            }

            if (flp > 0.0)
            {
                // ローパスフィルタを生成し、ハイパスフィルタと掛け合わせる
                double[] lp = LowPassButterworth(nfrq, df, flp, nbut);
                for (int i = 1; i < nfrq; i++) bp[i] = bp[i] * lp[i];
            }

            double[] px = new double[nn];
            double[] py = new double[nn];

            for (int i = 0; i < n; i++)
            {
                px[i] = x[i];
                py[i] = 0.0;
            }
            for (int i = n; i < nn; i++)
            {
                px[i] = 0.0;
                py[i] = 0.0;
            }

            // Bins 1 … nfrq−1 are weighted and mirrored as conjugates into nn−i, so the inverse
            // transform is real.
            if (Fft(nn, px, py, -1) != 0) throw new Exception("BandPassFilter: Error in Fft.");

            int j = nn - 1;
            for (int i = 1; i < nfrq; i++, j--)
            {
                px[i] = px[i] * bp[i];
                py[i] = py[i] * bp[i];
                px[j] = px[i];
                py[j] = -py[i];
            }
            // DC and Nyquist are always zeroed, so the output has zero mean over the padded length
            // even without a high-pass.
            px[0] = 0.0;
            py[0] = 0.0;
            px[nfrq] = 0.0;
            py[nfrq] = 0.0;

            if (Fft(nn, px, py, 1) != 0) throw new Exception("BandPassFilter: Error in Fft.");

            // Only the first n samples are copied back; whatever the filter spread into the padded
            // tail is discarded.
            for (int i = 0; i < n; i++) x[i] = px[i];
        }

        /// <summary>
        /// 最大公約数
        /// </summary>
        /// <param name="m">正整数</param>
        /// <param name="n">正整数</param>
        /// <returns>最大公約数</returns>
        public static int GreatestCommonDivisor(int m, int n)
        {
            // Subtraction form of Euclid's algorithm for positive inputs; a zero argument returns
            // 0. For 12 and 18: (12, 18) → (12, 6) → (6, 6), giving 6.
            if (m * n == 0) return 0;
            int a = m;
            int b = n;

            while (a != b)
            {
                if (a > b)
                {
                    a -= b;
                }
                else
                {
                    b -= a;
                }
            }
            return a;
        }

        /// <summary>
        /// 最小公倍数
        /// </summary>
        /// <param name="m">正整数</param>
        /// <param name="n">正整数</param>
        /// <returns>最小公倍数</returns>
        public static int LeastCommonMultiple(int m, int n)
        {
            // The product divided by the greatest common divisor; 100 and 40 give 4000/20 = 200.
            // Returns 0 if either is 0.
            if (m * n == 0) return 0;
            return m * n / GreatestCommonDivisor(m, n);
        }

        /// <summary>
        /// 周波数領域上でデータの数をiint倍に増やして時間軸に逆変換する
        /// </summary>
        /// <param name="iint">補間する数（2の累乗）</param>
        /// <param name="x">波形</param>
        /// <returns>サンプリング間隔が変化した波</returns>
        public static double[] InterpolationByFft(int iint, double[] x)
        {
            // iint must be a power of two, or null is returned; the output has n·iint samples at
            // 1/iint of the original spacing.
            int n = x.Length;
            if ((iint & (iint - 1)) != 0) return null;

            int ndat = 8;
            for (; ; )
            {
                if (ndat >= n) break;
                ndat += ndat;
            }

            // With n = 1000 and iint = 2: ndat = 1024, nfrq = 512, ndat2 = 2048, nfrq2 = 1024 and
            // nn = 2000.
            int nfrq = ndat / 2;
            int ndat2 = ndat * iint;
            int nfrq2 = ndat2 / 2;
            int nn = n * iint;
            double[] vrr = new double[ndat2];
            double[] vri = new double[ndat2];

            for (int i = 0; i < n; i++)
            {
                vrr[i] = x[i];
                vri[i] = 0.0;
            }
            for (int i = n; i < ndat; i++)
            {
                vrr[i] = 0.0;
                vri[i] = 0.0;
            }
            // The transform uses only the first ndat entries; the rest of the longer arrays stay
            // zero.
            if (Fft(ndat, vrr, vri, -1) != 0) throw new Exception("InterpolateByFft: Error in Fft.");

            // Clears bins nfrq … nfrq2−1, which removes the original negative-frequency half
            // stored above nfrq. Only frequencies 0 … nfrq−1 remain to be mirrored into the top of
            // the longer spectrum.
            for (int i = nfrq; i < nfrq2; i++)
            {
                vrr[i] = 0.0;
                vri[i] = 0.0;
            }
            ndat = ndat2 - 1;
            for (int i = 1; i < nfrq2; i++)
            {
                vrr[ndat] = vrr[i];
                vri[ndat] = -vri[i];
                ndat--;
            }
            vrr[nfrq2] = 0.0;
            vri[nfrq2] = 0.0;
            // The forward pass divided by ndat and this longer inverse does not divide, so samples
            // keep the original amplitude. Nothing above the original Nyquist is present, so the
            // new samples are band-limited interpolations.
            if (Fft(ndat2, vrr, vri, 1) != 0) throw new Exception("InterpolateByFft: Error in Fft.");

            double[] xr = new double[nn];
            for (int i = 0; i < nn; i++) xr[i] = vrr[i];
            return xr;
        }

        /// <summary>
        /// 周波数領域上でデータの数を1/idecに減らして時間軸に逆変換する
        /// </summary>
        /// <param name="idec">何個おきに間引くか（2の累乗）</param>
        /// <param name="x">波形</param>
        /// <returns>サンプリング間隔が変化した波</returns>
        public static double[] DecimationByFft(int idec, double[] x)
        {
            // idec must be a power of two, or null is returned. The spectrum is cut to its lowest
            // ndatx/2 bins and inverted at length ndatx, which low-passes and resamples in one
            // step. With ndat = 1000 and idec = 4: ndat0 = 1024, ndatx = 256, ndat2 = 128 and nout
            // = 250.
            int ndat = x.Length;
            if ((idec & (idec - 1)) != 0) return null;

            int i;
            for (i = 8; ; i += i) if (i >= ndat) break;
            int ndat0 = i;

            int ndatx = ndat0 / idec;
            int ndat2 = ndatx / 2;
            int nout = ndat / idec;

            double[] vrr = new double[ndat0];
            double[] vri = new double[ndat0];

            for (i = 0; i < ndat; i++)
            {
                vrr[i] = x[i];
                vri[i] = 0.0;
            }
            for (i = ndat; i < ndat0; i++)
            {
                vrr[i] = 0.0;
                vri[i] = 0.0;
            }
            if (Fft(ndat0, vrr, vri, -1) != 0) throw new Exception("DecimateByFft: Error in Fft.");

            // Bins 1 … ndat2−1 stay in place and their conjugates are written downward from
            // ndatx−1, over bins no longer needed. The DC bin is kept and the new Nyquist is
            // zeroed.
            i = ndatx - 1;
            for (int j = 1; j < ndat2; j++)
            {
                vrr[i] = vrr[j];
                vri[i] = -vri[j];
                i--;
            }
            vrr[ndat2] = 0.0;
            vri[ndat2] = 0.0;

            // ndatx must itself be a power of two of at least 8 for Fft; otherwise the call fails
            // and an exception is thrown.
            if (Fft(ndatx, vrr, vri, 1) != 0) throw new Exception("DecimateByFft: Error in Fft.");

            double[] xr = new double[nout];
            for (i = 0; i < nout; i++) xr[i] = vrr[i];

            return xr;
        }

        /// <summary>
        /// 時刻領域でのデータの補間
        /// </summary>
        /// <param name="iint">補間する数</param>
        /// <param name="x">波形</param>
        /// <returns>サンプリング間隔が変化した波</returns>
        public static double[] InterpolationInTime(int iint, double[] x)
        {
            // Inserts iint−1 zeros after each sample, scaled by iint so amplitude survives the
            // filtering, then low-passes at the original Nyquist.
            int ns = x.Length;
            if (iint <= 0) return null;

            int ndat = ns * iint;
            double[] y = new double[ndat];

            int ii = 0;
            for (int i = 0; i < ns; i++, ii += iint)
            {
                y[ii] = x[i] * iint;
            }

            // dt is a nominal 0.01 s. The 50 Hz cutoff against a spacing of dt/iint puts the
            // cutoff at 1/(2·iint) of the new sampling rate, so the assumed spacing cancels out.
            // The filter also removes the mean.
            double dt = 0.01;
            double fhp = 0.0;
            double flp = 1.0 / (dt * 2);

            dt = dt / iint;
            BandPassFilter(dt, 6, fhp, flp, y);
            return y;
        }

        /// <summary>
        /// 時刻領域でのデータの間引き
        /// </summary>
        /// <param name="idec">間引く数</param>
        /// <param name="x">波形</param>
        /// <returns>サンプリング間隔が変化した波</returns>
        public static double[] DecimationInTime(int idec, double[] x)
        {
            if (idec <= 0)
            {
                return null;
            }

            int ns = x.Length;
            double[] w = new double[ns];
            Array.Copy(x, w, ns);

            // Low-passes a copy at the new Nyquist, 1/(2·dt·idec) (16.7 Hz for idec = 3 at the
            // nominal 0.01 s). This is again a fixed fraction of the sampling rate whatever the
            // real spacing. Every idec-th sample is then kept, and x itself is not modified.
            double dt = 0.01;
            double fhp = 0.0;
            double flp = 1.0 / (dt * idec * 2);
            BandPassFilter(dt, 6, fhp, flp, w);

            // Output length is ns/idec rounded down; ns = 1000 and idec = 3 give 333 samples.
            int ndat = ns / idec;
            double[] xr = new double[ndat];

            int nd = 0;
            for (int i = 0; i < ndat; i++)
            {
                xr[i] = w[nd];
                nd = nd + idec;
            }
            return xr;
        }

        /// <summary>
        /// データのアップサンプリング
        /// </summary>
        /// <param name="nfrq">もとのサンプリング周波数 [Hz]</param>
        /// <param name="nfrq_up">変換後のサンプリング周波数 [Hz]</param>
        /// <param name="x">波形</param>
        /// <returns>サンプリング間隔が変化した波</returns>
        public static double[] UpSampling(int nfrq, int nfrq_up, double[] x)
        {
            int n = x.Length;
            // Rates must be positive, or null is returned; equal rates return a copy.
            if (nfrq_up <= 0 || nfrq <= 0) return null;

            if (nfrq_up == nfrq)
            {
                double[] w = new double[n];
                Array.Copy(x, w, n);
                return w;
            }

            // l is the integer ratio. Power-of-two ratios take the FFT route and others take zero
            // insertion plus filtering: 100 → 200 Hz uses InterpolationByFft(2), and 100 → 300 Hz
            // uses InterpolationInTime(3).
            int l = nfrq_up / nfrq;
            if ((l & (l - 1)) == 0) return InterpolationByFft(l, x);

            return InterpolationInTime(l, x);
        }

        /// <summary>
        /// データのダウンサンプリング
        /// </summary>
        /// <param name="nfrq">もとのサンプリング周波数 [Hz]</param>
        /// <param name="nfrq_dn">変換後のサンプリング周波数 [Hz]</param>
        /// <param name="x">波形</param>
        /// <returns>サンプリング間隔が変化した波</returns>
        public static double[] DownSampling(int nfrq, int nfrq_dn, double[] x)
        {
            int n = x.Length;
            if (nfrq_dn <= 0 || nfrq <= 0) return null;

            if (nfrq == nfrq_dn)
            {
                double[] w = new double[n];
                Array.Copy(x, w, n);
                return w;
            }

            // Same choice as UpSampling with ratio nfrq/nfrq_dn: 200 → 50 Hz uses
            // DecimationByFft(4), and 300 → 100 Hz uses DecimationInTime(3).
            int l = nfrq / nfrq_dn;
            if ((l & (l - 1)) == 0) return DecimationByFft(l, x);

            return DecimationInTime(l, x);
        }

        /// <summary>
        /// 周波数の異なるデータのサンプリング
        /// </summary>
        /// <param name="nfrq">もとの周波数 [Hz]</param>
        /// <param name="nfrq_re">変換後のサンプリング周波数 [Hz]</param>
        /// <param name="x">波形</param>
        /// <returns>サンプリング間隔が変化した波</returns>
        public static double[] ReSampling(int nfrq, int nfrq_re, double[] x)
        {
            int n = x.Length;
            if (nfrq <= 0 || nfrq_re <= 0) return null;

            if (nfrq == nfrq_re)
            {
                double[] w = new double[n];
                Array.Copy(x, w, n);
                return w;
            }

            // The least common multiple picks the route. If it equals the source rate, the target
            // divides it (downsample only); if it equals the target rate, the source divides it
            // (upsample only). Otherwise the signal is upsampled to the multiple and then
            // downsampled: 100 → 150 Hz goes up 3× to 300 Hz in time, then down 2× by FFT.
            int l = LeastCommonMultiple(nfrq, nfrq_re);
            if (l == nfrq) return DownSampling(nfrq, nfrq_re, x);

            if (l == nfrq_re) return UpSampling(nfrq, nfrq_re, x);

            double[] y = UpSampling(nfrq, l, x);
            return DownSampling(l, nfrq_re, y);
        }

        /// <summary>
        /// ベースラインを2本の直線で当てはめる
        /// </summary>
        /// <param name="nhead">先頭側の当てはめに用いるデータの数</param>
        /// <param name="ntail">末尾側の当てはめに用いるデータの数</param>
        /// <param name="vel">速度波形</param>
        public static void BaselineCorrectionBilinear(int nhead, int ntail, double[] vel)
        {
            // Corrects any series in place; IntegrationTrapezoidOld passes displacement here.
            int n = vel.Length;

            double hx = 0.0, hy = 0.0;
            // The head line passes through the origin: hx is 0, and hy = mean(vel)/mean(i) over
            // the first nhead samples, the slope through the origin and their centroid.
            if (nhead > 0)
            {
                double smx = 0.0;
                double smy = 0.0;

                for (int i = 0; i < nhead; i++)
                {
                    smx += i;
                    smy += vel[i];
                }
                smx /= nhead;
                smy /= nhead;
                hx = 0.0;
                hy = smy / smx;
            }

            double tx = 0.0, ty = 0.0;
            // The tail line is a least-squares fit over the last ntail samples. ty is covariance
            // over variance of index and value (numerator and denominator both negated), and tx is
            // the intercept through the means.
            if (ntail > 0)
            {
                double smx = 0.0;
                double smy = 0.0;
                double smxx = 0.0;
                double smxy = 0.0;
                for (int i = (n - ntail); i < n; i++)
                {
                    smx += i;
                    smy += vel[i];
                    smxx += (double)i * i;
                    smxy += i * vel[i];
                }
                smx /= ntail;
                smy /= ntail;
                smxx /= ntail;
                smxy /= ntail;
                ty = (smx * smy - smxy) / (smx * smx - smxx);
                tx = smy - ty * smx;
            }

            // nb is where the two lines meet, (tx − hx)/(hy − ty), truncated. Earlier samples lose
            // the head line and later samples the tail line. With only a head fit nb = n; with
            // only a tail fit nb = 0; with neither, both lines are zero and vel is unchanged.
            int nb = 0;
            if (nhead > 0 && ntail > 0)
            {
                nb = (int)(-(hx - tx) / (hy - ty));
            }
            else if (nhead > 0)
            {
                nb = n;
            }
            else if (ntail > 0)
            {
                nb = 0;
            }

            for (int i = 0; i < nb; i++)
            {
                vel[i] -= hx + hy * i;
            }
            for (int i = nb; i < n; i++)
            {
                vel[i] -= tx + ty * i;
            }
        }

        /// <summary>
        /// ベースラインを放物線で当てはめる
        /// </summary>
        /// <param name="vel">速度</param>
        public static void BaselineCorrectionParabola(double[] vel)
        {
            // Removes c·i + b·i², a parabola through the origin. c and b are chosen so the curve
            // reproduces both the mean of vel and the mean of i·vel over all samples.
            int n = vel.Length;

            double zyou = 0.0;
            double in1 = 0.0;
            double zyou2 = 0.0;
            double zyou3 = 0.0;
            double zyou4 = 0.0;
            for (int i = 0; i < n; i++)
            {
                zyou = zyou + i;
                in1 = in1 + vel[i];
                zyou2 = zyou2 + (double)i * i;
                zyou3 = zyou3 + (double)i * i * i;
                zyou4 = zyou4 + i * vel[i];
            }
            zyou = zyou / n;
            in1 = in1 / n;
            zyou2 = zyou2 / n;
            zyou3 = zyou3 / n;
            zyou4 = zyou4 / n;

            // Solving mean(vel) = c·mean(i) + b·mean(i²) and mean(i·vel) = c·mean(i²) + b·mean(i³)
            // gives these b and c; d is the constant term, held at 0.
            double b = (in1 * zyou2 - zyou4 * zyou) / (zyou2 * zyou2 - zyou3 * zyou);
            double c = (in1 - b * zyou2) / zyou;
            double d = 0.0;
            for (int i = 0; i < n; i++)
            {
                vel[i] -= d + (c + b * i) * i;
            }
        }

        /// <summary>
        /// nが1なら直線, 2なら2次...のn次多項式をベースラインとして当てはめて差し引く
        /// </summary>
        /// <param name="n">次数</param>
        /// <param name="y">波</param>
        public static void BaselineCorrectionPolynomial(int n, double[] y)
        {
            // Fits a degree-n polynomial in the sample index by least squares and subtracts it in
            // place; n of 0 or less does nothing.
            if (n <= 0) return;

            int ny = y.Length;

            int mm = n + n + 1;
            int n1 = n + 1;

            double[] b = new double[mm];
            double[] d = new double[n1];

            // 最小2乗法でベースラインを当てはめる
            b[0] = ny;
            for (int i = 1; i < mm; i++) b[i] = 0.0;
            // b[k] collects Σi^k for k = 1 … 2n (b[0] = ny), and d[j] collects Σy[i]·i^j for j = 0
            // … n. For n = 1 the system is [[ny, Σi], [Σi, Σi²]]·a = [Σy, Σi·y].
            for (int i = 0; i < ny; i++)
            {
                double p = 1.0;
                for (int j = 1; j < mm; j++)
                {
                    p *= i;
                    b[j] += p;
                }
            }
            for (int i = 0; i < ny; i++)
            {
                double s = 1.0;
                for (int j = 0; j < n1; j++)
                {
                    d[j] += y[i] * s;
                    s *= i;
                }
            }
            // The normal-equation matrix has entry (i, j) = b[i+j], so each row is the previous
            // one shifted by one power.
            double[,] c = new double[n1, n1];
            for (int i = 0; i < n1; i++)
            {
                int kb = i;
                int ij = 0;
                while (ij < n1)
                {
                    c[i, ij] = b[kb];
                    ij++;
                    kb++;
                }
            }
            // The n1 values returned by Matrix.LinearEquation serve as the coefficients of i^0 …
            // i^n, evaluated by Horner's rule from the highest power down.
            double[] a = Matrix.LinearEquation(n1, c, d);
            for (int i = 0; i < ny; i++)
            {
                double q = 0.0;
                for (int j = n1 - 1; j >= 0; j--)
                {
                    q = q * i + a[j];
                }
                y[i] -= q;
            }
        }
    }
}
