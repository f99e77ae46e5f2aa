/*
 * Holds one news item read for the live tile and builds its tile image addresses from the post
 * date and news ID. When the date cannot be parsed, the image properties return an empty string
 * instead.
 */
namespace TalleRix.WindowsPhone.BackgroundTask
{
    using System;

    internal class TileInfo
    {
        public string Title { get; set; }

        public string ImageSquare150x150
        {
            get
            {
                // The empty result stays when PostDate is null or not a parseable date. Year and
                // month are inserted as plain numbers, so month 3 gives 3 rather than 03.
                var result = string.Empty;
                try
                {
                    DateTime date;
                    if (DateTime.TryParse(PostDate, out date))
                    {
                        result = string.Format("http://img.news-portal.example/NewsUploadFiles/thumbnail/{0}/{1}/{2}.jpg",
                            date.Year, date.Month, NewsID.ToString());
                    }
                }
                catch
                {
                }

                return result;
            }
        }

        public string ImageWide310x150
        {
            get
            {
                var result = string.Empty;
                try
                {
                    DateTime date;
                    if (DateTime.TryParse(PostDate, out date))
                    {
                        // This is the same path as the square image, with a _310 suffix before the
                        // extension for the wide size.
                        result = string.Format("http://img.news-portal.example/NewsUploadFiles/thumbnail/{0}/{1}/{2}_310.jpg",
                            date.Year, date.Month, NewsID.ToString());
                    }
                }
                catch
                {
                }

                return result;
            }
        }

        public long NewsID { get; set; }

        public string PostDate { get; set; }
    }
}
