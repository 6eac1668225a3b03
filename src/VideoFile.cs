/*
 * Bindable model of one video file for a list or grid. Every settable property stores into its
 * backing field through SetField, which raises PropertyChanged only when the value really changes.
 * Sizes and length are kept as already formatted strings. FullPath is computed from SourceFolder
 * and Filename and raises no notification of its own, so a bound view must refresh it from their
 * change events.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.IO;

namespace VideoScaler
{
    public class VideoFile : INotifyPropertyChanged
    {
        private bool _checked;
        private string _sourceFolder;
        private string _filename;
        private string _originalSize;
        private string _currentSize;
        private string _finalSize;
        private string _videoLength;
        private string _status;
        private bool _processed;
        private bool _replaced;

        /// <summary>
        /// Both parts must be non-null, or Path.Combine throws; the fields start null. If Filename
        /// is rooted, Path.Combine returns Filename alone.
        /// </summary>
        public string FullPath => Path.Combine(SourceFolder, Filename);

        public bool Checked
        {
            get => _checked;
            set => SetField(ref _checked, value);
        }

        public string SourceFolder
        {
            get => _sourceFolder;
            set => SetField(ref _sourceFolder, value);
        }

        public string Filename
        {
            get => _filename;
            set => SetField(ref _filename, value);
        }

        public string OriginalSize
        {
            get => _originalSize;
            set => SetField(ref _originalSize, value);
        }

        public string CurrentSize
        {
            get => _currentSize;
            set => SetField(ref _currentSize, value);
        }
        public string FinalSize
        {
            get => _finalSize;
            set => SetField(ref _finalSize, value);
        }

        public string VideoLength               // key info for Handbrake
        {
            get => _videoLength;
            set => SetField(ref _videoLength, value);
        }

        public string Status
        {
            get => _status;
            set => SetField(ref _status, value);
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers the null-conditional call does nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName]string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        }

        public bool Processed
        {
            get => _processed;
            set => SetField(ref _processed, value);
        }

        public bool Replaced                        // we moved it back from converted folder
        {
            get => _replaced;
            set => SetField(ref _replaced, value);
        }

        /// <summary>
        /// Uses EqualityComparer&lt;T&gt;.Default, so strings compare by value. Setting Status to
        /// "Done" twice raises one event, and the second call returns false. CallerMemberName fills
        /// in the calling property's name.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = "") {

            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }

}
