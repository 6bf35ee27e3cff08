#!/usr/bin/env bash
# Starts both stand-ins (SFTP server and DorsaNo web server), points the program at them, runs the
# command given, and stops the stand-ins after.
# Usage: stubs/run.sh COMMAND...   The SFTP login and folder come from DORSANO_SFTP_USER,
# DORSANO_SFTP_PASSWORD and DORSANO_SFTP_ROOT (defaults: scanner, geheim, a new temporary folder).
set -u
here=$(cd "$(dirname "$0")" && pwd)
export DORSANO_SFTP_USER=${DORSANO_SFTP_USER:-scanner} DORSANO_SFTP_PASSWORD=${DORSANO_SFTP_PASSWORD:-geheim}
export DORSANO_SFTP_ROOT=${DORSANO_SFTP_ROOT:-$(mktemp -d)}
export DORSANO_UPLOADER_URI=http://127.0.0.1:8765/uploader.txt DORSANO_CONNECTIVITY_URI=http://127.0.0.1:8765/
/usr/bin/python3 "$here/sftp_server.py" "$DORSANO_SFTP_ROOT" "$DORSANO_SFTP_USER" "$DORSANO_SFTP_PASSWORD" 2022 2>/dev/null &
sftp=$!
"$here/web_server.sh" 127.0.0.1 8765 2>/dev/null &
web=$!
trap 'kill $sftp $web 2>/dev/null' EXIT
for port in 2022 8765; do
    timeout 20 bash -c "until (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null; do sleep 0.2; done"
done
"$@"
