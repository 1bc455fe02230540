/*
 * Tests Cylerel.Common helpers: DES round trips and their empty-string results on bad input or a
 * short key, parsing of Chinese numerals, numbering strings turned into integers that compare in
 * order, the position of special symbols in a table, and IntPtrShow showing forms owned through
 * another window's handle.
 */
using System;
using System.Windows.Forms;
using Cylerel.Common;
using Xunit;

namespace Cylerel.Tests
{
    public class CommonTests
    {
        [Fact]
        public void Des_RoundTripsText_AndGivesEmptyOnBadInput()
        {
            string secret = DesHelper.DESEncryption("授权码 abc-123");
            Assert.NotEqual("授权码 abc-123", secret);
            Assert.Equal("授权码 abc-123", DesHelper.DESDecrypt(secret));

            // Invalid base64 and the key "short" both give an empty string instead of throwing.
            Assert.Equal(string.Empty, DesHelper.DESDecrypt("not base64 ***"));
            Assert.Equal(string.Empty, DesHelper.DESEncryption("text", "short"));
            Assert.Equal(string.Empty, DesHelper.DESDecrypt(secret, "short"));
        }

        [Fact]
        public void SpecialSymbols_ChineseNumerals()
        {
            Assert.Equal(23, SpecialSymbolsHelper.CnNumbToInt("二十三"));
            // Formal capital numerals parse the same way as ordinary ones. In the next cases,
            // 十二万三千 is 12 × 10000 + 3 × 1000 = 123000, and an empty string gives 0.
            Assert.Equal(12, SpecialSymbolsHelper.CnNumbToInt("拾贰"));
            Assert.Equal(120, SpecialSymbolsHelper.CnNumbToInt("一百二十"));
            Assert.Equal(123000, SpecialSymbolsHelper.CnNumbToInt("十二万三千"));
            Assert.Equal(0, SpecialSymbolsHelper.CnNumbToInt(""));
        }

        [Fact]
        public void SpecialSymbols_NumberingStringsCompareInOrder()
        {
            // Each part takes two decimal digits: 1.2.3 gives 1×10000 + 2×100 + 3 = 10203, and 2.1
            // gives 201, which is more than 112 for 1.12. A non-numeric part makes the result 0.
            Assert.Equal(10203, SpecialSymbolsHelper.GetIndexFromNumbStr("1.2.3"));
            Assert.True(SpecialSymbolsHelper.GetIndexFromNumbStr("2.1") > SpecialSymbolsHelper.GetIndexFromNumbStr("1.12"));
            Assert.Equal(0, SpecialSymbolsHelper.GetIndexFromNumbStr("1.a.3"));
        }

        [Fact]
        public void SpecialSymbols_SymbolRowAndColumn()
        {
            Assert.Equal(Tuple.Create(0, 2), SpecialSymbolsHelper.GetSymbolIndex('③'));
            Assert.Equal(Tuple.Create(2, 15), SpecialSymbolsHelper.GetSymbolIndex('Ⅿ'));
            // A character that is not in the symbol table gives (-1, -1).
            Assert.Equal(Tuple.Create(-1, -1), SpecialSymbolsHelper.GetSymbolIndex('x'));

            Assert.True(SpecialSymbolsHelper.IsNumbsSymbolGroup('⑵'));
            Assert.False(SpecialSymbolsHelper.IsNumbsSymbolGroup('1'));
        }

        [Fact]
        public void IntPtrShow_ShowsFormsOwnedThroughAnotherWindowsHandle()
        {
            using (var owner = new Form())
            using (var modeless = new Form())
            using (var modal = new Form())
            {
                owner.Show();
                var show = new IntPtrShow(owner.Handle);

                show.Show(modeless);
                Assert.True(modeless.Visible);
                Assert.Same(owner, modeless.Owner);

                // The modal form closes itself from Shown by setting DialogResult, so ShowDialog
                // returns OK without any user input.
                modal.Shown += (s, e) => modal.DialogResult = DialogResult.OK;
                Assert.Equal(DialogResult.OK, show.ShowDialog(modal));
            }
        }
    }
}
