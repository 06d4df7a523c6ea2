#!/bin/sh
# Stand-in for the game: point the IL2Command setting at this script (see README).
exec mono "$(dirname "$0")/il2/bin/Debug/net48/il2standin.exe" "$@"
