"""Family dpc: the documenting process calibrator on the legacy serial protocol (006 iDPC, and iDPCA through
family dpca). Stand-in for the instrument, not a device: tasks and snapshots are kept in memory and every
record is computed from them. Formats: README.md beside simulator.py, section "Legacy serial".
"""
import legacy

split_serial = legacy.split_serial

# AppType in the high byte of an app number (006 InstrumentEnums: E 0, PM 3), the app in bits 16-23 (Task.CalibrationJob.cs).
APP_PRESSURE = 3 << 24
APP_MA = 4 << 16  # E, AppMEANumber.mA


def make_task(ident, name, points, error, calibrated, date):
    """A pressure transmitter task (0..1000 kPa in, 4..20 mA out); as-found readings err by error mA."""
    return {"ident": ident, "name": name, "points": points, "error": error, "calibrated": calibrated, "date": date}


# A task of another kind: the fields of the transmitter record (0 = field 3 of the reply) replaced by over, and the
# readings (as-found up, down, as-left up, down) given. A pressure switch set at 500 kPa (ST output; closed and open
# pressures of three trips: dead bands -3, 1 and 2 kPa) and a 100 L totalizer whose three counts hit the total.
SWITCH = {7: str(0x43), 8: "3", 16: "Switch", 17: "0", 24: "5", 26: "1", 27: "500"}
TOTALIZER = {7: str(0x22), 8: "4", 9: "Pulse", 10: "0", 16: "Volume", 17: str(5 << 24), 18: "0", 19: "100", 22: "L",
             24: "0.5", 26: "3", 27: "100,100,100", 32: "100", 33: "0.1"}


def make_other(ident, name, over, rows, date):
    task = make_task(ident, name, [], 0.0, True, date)
    task.update(over=over, rows=rows)
    return task


def make_snapshot(name, time, pressure):
    return {"name": name, "time": time, "dc24v": "ON", "measure": "mA", "mvalue": "%.3f" % (4 + 16 * pressure / 1000.0),
            "munit": "mA", "source": "Pressure", "svalue": "%.2f" % pressure, "sunit": "kPa"}


class Instrument(legacy.Instrument):
    def __init__(self, options):
        self.version = options.get("version", "DPC V2.30")
        self.model = options.get("model", "DPC-100")
        self.serial = options.get("serial", "DPC2026110001")
        self.tasks = [make_task("PT-101", "Feed pump", [0, 250, 500, 750, 1000], 0.02, True, "2026/11/02"),
                      make_task("PT-102", "Boiler", [0, 500, 1000], 0.0, False, "2026/11/03")]
        if type(self) is Instrument:  # dpca's memory images hold transmitters only
            self.tasks += [make_other("PS-103", "Header", SWITCH, ["500,502,501", "497,503,503"] * 2, "2026/11/04"),
                           make_other("FQ-104", "Fuel", TOTALIZER, ["100,100,100", ""] * 2, "2026/11/05")]
        self.snapshots = [make_snapshot("SNAP1", "2026/11/02 09:30:00", 250.0),
                          make_snapshot("SNAP2", "2026/11/02 10:15:30", 1000.5)]
        # An over-range source shows the overflow marker instead of a value.
        self.snapshots[1]["svalue"] = "-----"

    # identity
    def read_OVER(self, args):
        return self.version

    def read_OMODEL(self, args):
        return self.model

    def read_OCODE(self, args):
        return self.serial

    def read_VERSION(self, args):
        return self.version

    # tasks: index 0-based, as the consoles send their list positions
    def read_TASKCOUNT(self, args):
        return str(len(self.tasks))

    def read_TASK(self, args):
        return self.task_record(self.pick(self.tasks, int(args[0])))

    def write_DELETETASK(self, args):
        self.tasks.remove(self.pick(self.tasks, int(args[0])))
        return "OK"

    def write_ERASETASK(self, args):
        self.tasks = []
        return "OK"

    # snapshots
    def read_SNAPCOUNT(self, args):
        return str(len(self.snapshots))

    def read_SNAPSHOT(self, args):
        return legacy.snapshot_fields(self.pick(self.snapshots, int(args[0])))

    def write_DELETESNAP(self, args):
        self.snapshots.remove(self.pick(self.snapshots, int(args[0])))
        return "OK"

    def write_OERASESNAP(self, args):
        self.snapshots = []
        return "OK"

    @staticmethod
    def readings(task, error, reverse):
        points = reversed(task["points"]) if reverse else task["points"]
        return ",".join("%.3f" % (4 + 16 * p / 1000.0 + error) for p in points)

    def task_record(self, task):
        """The 42 fields after the echo that 006's Task.TryParse reads (fields 3 to 44 of the reply)."""
        cal = task["calibrated"]
        found_up = self.readings(task, task["error"], False) if cal else ""
        found_down = self.readings(task, -task["error"], False) if cal else ""
        left_up = self.readings(task, task["error"] / 10, False) if cal else ""
        left_down = self.readings(task, -task["error"] / 10, False) if cal else ""
        fields = [task["ident"], task["name"], "Plant", "23.5", "45", "Operator", task["date"],
                  str(0x41), "1",
                  "Pressure", str(APP_PRESSURE), "0", "1000", "5", "2", "kPa",
                  "Current", str(APP_MA), "4", "20", "5", "3", "mA",
                  "0", "0.25", "2", str(len(task["points"])), ",".join(str(p) for p in task["points"]),
                  "1", "0", "0", "0", "0", "1", "0",
                  "11" if cal else "00", task["date"] if cal else "", task["date"] if cal else "",
                  found_up, found_down, left_up, left_down]
        for i, value in task.get("over", {}).items():
            fields[i] = value
        fields[-4:] = task.get("rows", fields[-4:])
        return ":".join(fields)
