/*
 * Holds a bindable list of VideoFile items whose whole contents can be swapped, notifying bound
 * controls once with a single reset.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace VideoScaler;

public class VideoFileList : BindingList<VideoFile>
{
    public void ReplaceAll(IEnumerable<VideoFile> videos)
    {
        RaiseListChangedEvents = false;
        try
        {
            Clear();
            foreach (VideoFile video in videos)
                Add(video);
        }
        finally
        {
            RaiseListChangedEvents = true;
        }
        // Replaces the muted per-item events; it is skipped if enumerating videos throws.
        OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
    }
}
