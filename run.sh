#!/usr/bin/env bash
# bash run.sh test                    builds everything and runs the tests
# bash run.sh example TEXT NUMBER FILE  builds and runs the example
# Both start the Qiniu upload stand-in (stubs/QiniuServer) on loopback for the run and stop it after.
set -e
cd "$(dirname "$0")"
command -v mono >/dev/null || { apt-get update && apt-get install -y mono-complete; }
export MONO_IOMAP=all QINIU_UP_HOST=http://127.0.0.1:5099 QINIU_AK=local-ak QINIU_SK=local-sk QINIU_BUCKET=local-bucket
dotnet build stubs/QiniuServer
dotnet stubs/QiniuServer/bin/Debug/net10.0/QiniuServer.dll --urls $QINIU_UP_HOST \
    --ak $QINIU_AK --sk $QINIU_SK --store "$(mktemp -d)" --Logging:LogLevel:Default=Warning &
server=$!
trap 'kill $server' EXIT
until (echo > /dev/tcp/127.0.0.1/5099) 2>/dev/null; do kill -0 $server; sleep 0.5; done
case "$1" in
    test) dotnet test tests ;;
    example) shift; dotnet build examples/Example; mono examples/Example/bin/Debug/net48/Example.exe "$@" ;;
esac
