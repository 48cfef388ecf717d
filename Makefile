EXE = src/bin/Debug/net48/SmartERPDesktop.exe

build:
	dotnet build tests/SmartERPDesktop.Tests.csproj

test: build
	xvfb-run -a dotnet test tests/SmartERPDesktop.Tests.csproj --no-build

run: build
	mono $(EXE)

.PHONY: build test run
