OUT = src/bin/Debug/net48 tests/bin/Debug/net48
EXE = src/bin/Debug/net48/SmartERPDesktop.exe

build:
	dotnet build tests/SmartERPDesktop.Tests.csproj
	for dir in $(OUT); do \
	    gcc -shared -fPIC -o $$dir/user32.dll stubs/user32.c -lX11 && \
	    gcc -shared -fPIC -o $$dir/SnMakeCard.dll stubs/SnMakeCard.c || exit 1; \
	done

test: build
	xvfb-run -a dotnet test tests/SmartERPDesktop.Tests.csproj --no-build

run: build
	mono $(EXE)

.PHONY: build test run
