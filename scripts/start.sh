#!/usr/bin/env bash
# Builds, starts the cloud-service stand-in on this machine, points the program at it and runs it.
source "$(dirname "${BASH_SOURCE[0]}")/build.sh"
PORT=${BACKEND_PORT:-8765}
python3 stubs/backend/server.py "$PORT" &
BACKEND=$!
trap 'kill $BACKEND' EXIT

# backend_url and db_dir_path are application-scoped: the deployment sets them in BranoRia.exe.config.
sed -i "s|<value>https\?://[^<]*</value>|<value>http://127.0.0.1:$PORT/</value>|" "$BIN/BranoRia.exe.config"
mkdir -p run
cd run
LANG=pt_BR.UTF-8 mono ../"$BIN"/BranoRia.exe
