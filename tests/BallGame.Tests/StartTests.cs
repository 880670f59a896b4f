/*
 * Checks the start counter that Nag keeps in SaveData, with a reload after each change to prove
 * the value was saved. It also loads every texture at divisor 1 and at divisor 2 and checks each
 * field is set.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace BallGame.Tests
{
    public class StartTests
    {
        [Fact]
        public void aStartSpendsOneOfTheFourAndWithNoneLeftAWrongCodeDoesNotGoOn()
        {
            // With this file deleted, a new Nag begins from four starts.
            File.Delete(@"\Windows\LS_ttempBL.ncb");
            Nag nag = new Nag();
            Assert.Equal(4, SaveData.numStartsLeft);

            // A start is granted, and load then reads back one fewer.
            Assert.True(nag.useStart());
            SaveData.load();
            Assert.Equal(3, SaveData.numStartsLeft);

            SaveData.numStartsLeft = 0;
            SaveData.save();
            // With no starts left, useStart refuses.
            Assert.False(nag.useStart());
            // Six digits can never match the five-digit code of a device.
            foreach (string code in new[] { "", "12a45", "123456" })
                Assert.False(nag.register(code));
            // None of the rejected codes may change the saved count or the stored user code.
            SaveData.load();
            Assert.Equal(0, SaveData.numStartsLeft);
            Assert.Equal("60039", SaveData.userCode);

            // The loader that Nag started finishes before the next test touches the textures.
            for (int i = 0; i < 300 && Textures.progress < 100; i++)
                Thread.Sleep(100);
        }

        [Fact]
        public void everyTextureLoadsInBothSets()
        {
            // The divisor 2 pass also sets german, so the two passes differ in both size and
            // language.
            foreach (int divisor in new[] { 1, 2 })
            {
                Globals.divisor = divisor;
                SaveData.german = divisor == 2;
                // Progress is reset so the wait below waits for this pass, not the last.
                Textures.progress = 0;
                Textures.loadLoaderTextures();
                Textures.startLoading();
                // The wait is capped at 300 sleeps of 100 ms, about 30 seconds.
                for (int i = 0; i < 300 && Textures.progress < 100; i++)
                    Thread.Sleep(100);
                Assert.Equal(100, Textures.progress);

                // Each public field of Textures must be set after loading, and a failure names the
                // empty field.
                foreach (var f in typeof(Textures).GetFields())
                    Assert.True(f.GetValue(null) != null, f.Name);
                foreach (var page in Textures.texTut)
                    Assert.NotNull(page);
                // The gem sheet is four by three cells of 60, halved in the 240 set.
                Assert.Equal(240 / divisor, Textures.texGems.Width);
                Assert.Equal(180 / divisor, Textures.texGems.Height);
            }
            // Both globals are put back so later tests see full size and german off.
            Globals.divisor = 1;
            SaveData.german = false;
        }
    }
}
