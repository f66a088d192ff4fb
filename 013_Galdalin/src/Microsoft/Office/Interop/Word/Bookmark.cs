namespace Microsoft.Office.Interop.Word
{
        /// <summary>
        /// Способы покраски затенения
        /// </summary>
        [System.Runtime.InteropServices.TypeIdentifierAttribute("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdTextureIndex")]
        public enum WdTextureIndex
        {
                /// <summary>
                /// Прозрачное затенение.
                /// </summary>
                wdTextureNone = 0,
                /// <summary>
                /// 2.5% Shading.
                /// </summary>
                wdTexture2Pt5Percent = 25,
                /// <summary>
                /// 5% Shading.
                /// </summary>
                wdTexture5Percent = 50,
                /// <summary>
                /// 7.5% Shading.
                /// </summary>
                wdTexture7Pt5Percent = 75,
                /// <summary>
                /// 10% shading.
                /// </summary>
                wdTexture10Percent = 100,
                /// <summary>
                /// 12.5% Shading.
                /// </summary>
                wdTexture12Pt5Percent = 125,
                /// <summary>
                /// 15% shading.
                /// </summary>
                wdTexture15Percent = 150,
                /// <summary>
                /// 17.5% Shading.
                /// </summary>
                wdTexture17Pt5Percent = 175,
                /// <summary>
                /// 20% Shading.
                /// </summary>
                wdTexture20Percent = 200,
                /// <summary>
                /// 22.5% Shading.
                /// </summary>
                wdTexture22Pt5Percent = 225,
                /// <summary>
                /// 25% Shading.
                /// </summary>
                
                wdTexture25Percent = 250,
                /// <summary>
                /// 27.5% Shading.
                /// </summary>
                wdTexture27Pt5Percent = 275,
                /// <summary>
                /// 30% Shading.
                /// </summary>
                wdTexture30Percent = 300,
                /// <summary>
                /// 32.5% Shading.
                /// </summary>
                wdTexture32Pt5Percent = 325,
                /// <summary>
                /// 35% Shading.
                /// </summary>
                wdTexture35Percent = 350,
                /// <summary>
                /// 37.5% Shading.
                /// </summary>
                wdTexture37Pt5Percent = 375,
                /// <summary>
                /// 40% Shading.
                /// </summary>
                wdTexture40Percent = 400,
                /// <summary>
                /// 42.5% Shading.
                /// </summary>
                wdTexture42Pt5Percent = 425,
                /// <summary>
                /// 45% Shading.
                /// </summary>
                wdTexture45Percent = 450,
                /// <summary>
                /// 47.5% Shading.
                /// </summary>
                wdTexture47Pt5Percent = 475,
                /// <summary>
                /// 50% Shading.
                /// </summary>
                wdTexture50Percent = 500,
                /// <summary>
                /// 52.5% Shading.
                /// </summary>
                wdTexture52Pt5Percent = 525,
                /// <summary>
                /// 55% Shading.
                /// </summary>
                wdTexture55Percent = 550,
                /// <summary>
                /// 57.5% Shading.
                /// </summary>
                wdTexture57Pt5Percent = 575,
                /// <summary>
                /// 60% Shading.
                /// </summary>
                wdTexture60Percent = 600,
                /// <summary>
                /// 62.5% Shading.
                /// </summary>
                wdTexture62Pt5Percent = 625,
                /// <summary>
                /// 65% Shading.
                /// </summary>
                wdTexture65Percent = 650,
                /// <summary>
                /// 67.5% Shading.
                /// </summary>
                wdTexture67Pt5Percent = 675,
                /// <summary>
                /// 70% Shading.
                /// </summary>
                wdTexture70Percent = 700,
                /// <summary>
                /// 72.5% Shading.
                /// </summary>
                wdTexture72Pt5Percent = 725,
                /// <summary>
                /// 75% Shading.
                /// </summary>
                wdTexture75Percent = 750,
                /// <summary>
                /// 77.5% Shading.
                /// </summary>
                wdTexture77Pt5Percent = 775,
                /// <summary>
                /// 80% Shading.
                /// </summary>
                wdTexture80Percent = 800,
                /// <summary>
                /// 82.5% Shading.
                /// </summary>
                wdTexture82Pt5Percent = 825,
                /// <summary>
                /// 85% Shading.
                /// </summary>
                wdTexture85Percent = 850,
                /// <summary>
                /// 87.5% Shading.
                /// </summary>
                wdTexture87Pt5Percent = 875,
                /// <summary>
                /// 90% Shading.
                /// </summary>
                wdTexture90Percent = 900,
                /// <summary>
                /// 92.5% Shading.
                /// </summary>
                wdTexture92Pt5Percent = 925,
                /// <summary>
                /// 95% Shading.
                /// </summary>
                wdTexture95Percent = 950,
                /// <summary>
                /// 97.5% Shading.
                /// </summary>
                wdTexture97Pt5Percent = 975,
                /// <summary>
                /// Solid.
                /// </summary>
                wdTextureSolid = 1000,
                /// <summary>
                /// Затемнение по горизонтали.
                /// </summary>
                wdTextureDarkHorizontal = -1,
                /// <summary>
                /// Затемнение по вертикали.
                /// </summary>
                wdTextureDarkVertical = -2,
                /// <summary>
                /// Затемнение по диагонали вниз.
                /// </summary>
                wdTextureDarkDiagonalDown = -3,
                /// <summary>
                /// Затемнение по диагонали вверх.
                /// </summary>
                wdTextureDarkDiagonalUp = -4,
                /// <summary>
                /// Затемнение крестообразное.
                /// </summary>
                wdTextureDarkCross = -5,
                /// <summary>
                /// Затемнение диагональное крестообразное.
                /// </summary>
                wdTextureDarkDiagonalCross = -6,
                /// <summary>
                /// Затемнение горизонтальное.
                /// </summary>
                wdTextureHorizontal = -7,
                /// <summary>
                /// Затемнение вертикальное.
                /// </summary>
                wdTextureVertical = -8,
                /// <summary>
                /// Затемнение диагональное вниз.
                /// </summary>
                wdTextureDiagonalDown = -9,
                /// <summary>
                /// Затемнение диагольное в верх.
                /// </summary>
                wdTextureDiagonalUp = -10,
                /// <summary>
                /// Затемнение крестообразное.
                /// </summary>
                wdTextureCross = -11,
                /// <summary>
                /// Затемнение диагональное крестообразное.
                /// </summary>
                wdTextureDiagonalCross = -12,
        }

        /// <summary>
        /// Состояние окна word приложения.
        /// </summary>
        [System.Runtime.InteropServices.TypeIdentifierAttribute("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdWindowState")]
        public enum WdWindowState
        {
                /// <summary>
                /// Обычный режим.
                /// </summary>
                wdWindowStateNormal = 0,
                /// <summary>
                /// На весь экран (максимизированный).
                /// </summary>
                wdWindowStateMaximize = 1,
                /// <summary>
                /// Свернуть.
                /// </summary>
                wdWindowStateMinimize = 2,
        }


}
