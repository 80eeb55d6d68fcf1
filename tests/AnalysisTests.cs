using System;
using Analysis;
using Xunit;

namespace Tests
{
    public class AnalysisTests
    {
        [Fact]
        public void BaselineCorrectionPolynomialRemovesQuadraticTrend()
        {
            int n = 200;
            double[] y = new double[n];
            for (int i = 0; i < n; i++) y[i] = 3.0 + 0.5 * i - 0.01 * i * i;
            Wave.BaselineCorrectionPolynomial(2, y);
            foreach (double v in y) Assert.True(Math.Abs(v) < 1e-6);
        }
    }
}
