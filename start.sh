#!/usr/bin/env bash
# Starts VideoScaler as its users run it, with the stand-ins of stubs/ (see README).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"

dotnet build "$here/src/VideoScaler.csproj" -nologo -v q

# MovieRenamer, the sister program, is looked for in LocalApplicationData\MovieRenamer.
data="${XDG_DATA_HOME:-$HOME/.local/share}"
mkdir -p "$data/MovieRenamer"
ln -sfn "$here/stubs/MovieRenamer.exe" "$data/MovieRenamer/MovieRenamer.exe"

# The program's web API, update server and mail server, on the loopback ports of src/App.config.
# The update server announces VIDEOSCALER_UPDATE_VERSION when it is set, else the program's own version.
python3 "$here/stubs/api_server.py" 5080 & api=$!
python3 "$here/stubs/api_server.py" 5081 "${VIDEOSCALER_UPDATE_VERSION:-2.2.0.0}" & update=$!
python3 "$here/stubs/smtp_server.py" 2525 "$here/mail-out" & smtp=$!
trap 'kill $api $update $smtp 2>/dev/null' EXIT

# With no sound device, sounds go to ALSA's null device (stubs/null-audio.conf).
[ -d /dev/snd ] || export ALSA_CONFIG_PATH="/usr/share/alsa/alsa.conf:$here/stubs/null-audio.conf"

# Backslash paths, ffprobe.exe and the URL opener on the PATH, Explorer under %WINDIR%.
export MONO_IOMAP=all
export PATH="$here/stubs/urls:$here/stubs/bin:$PATH"
export WINDIR="$here/stubs/windir"

cd "$here/src/bin/Debug/net48"
if [ -n "${DISPLAY:-}" ]; then
    mono VideoScaler.exe
else
    xvfb-run -a -s "-screen 0 1600x1000x24" mono VideoScaler.exe
fi
