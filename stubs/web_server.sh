#!/usr/bin/env bash
# Stand-in for the DorsaNo web server: serves uploader.txt, the SFTP host encrypted the way
# EncryptionHelper.DecryptHost decrypts it (AES-256-CBC, key and IV the UTF-8 bytes of that
# helper's two URI constants, base64), and answers the internet check (any other path) with 200.
# Usage: stubs/web_server.sh [SFTP_HOST] [PORT]   (defaults 127.0.0.1 and 8765)
set -euo pipefail
dir=$(mktemp -d)
hex() { printf '%s' "$1" | od -An -tx1 | tr -d ' \n'; }
printf '%s' "${1:-127.0.0.1}" | openssl enc -aes-256-cbc -K "$(hex '<uri-decryption-key-placeholder>')" \
    -iv "$(hex 'URI_IV_PLACEHOLD')" -base64 -A > "$dir/uploader.txt"
exec /usr/bin/python3 -m http.server --bind 127.0.0.1 --directory "$dir" "${2:-8765}"
